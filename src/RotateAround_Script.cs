/*
 * Orbits this object about the world origin's vertical axis at 6 degrees per second.
 */
using UnityEngine;

public class RotateAround_Script : MonoBehaviour
{
    void FixedUpdate()
    {
        transform.RotateAround( Vector3.zero, Vector3.up, Time.deltaTime * -6 );
    }
}
