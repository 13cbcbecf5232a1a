using UnityEngine;

/// <summary>
/// Restricts this camera's rendering to the part of the screen lying between
/// the topLeft and bottomRight corners, as seen by the source camera.
/// The camera's orthographic size is scaled by fullSize and the height of
/// that area, so the UI keeps its size on screen.
/// Without both corners nothing is changed.
/// </summary>	
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{

    public Camera sourceCamera;	// camera used to project the corners onto the screen
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f; // default full size

    private Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }
    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            // Screen space corners of the desired viewport within parent camera
            Vector3 topLeftCorner = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 lowerRightCorner = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen size
            Vector2 screen = new Vector2(Screen.width, Screen.height);

            // Normalised viewport rect. Screen y grows upward, so the bottom-right corner gives
            // the bottom edge. A 1000x500 screen with corners at (100,400) and (600,100) gives x
            // 0.1, y 0.2, width 0.5, height 0.6.
            Rect r = new Rect(topLeftCorner.x / screen.x, lowerRightCorner.y / screen.y,
                              (lowerRightCorner.x - topLeftCorner.x) / screen.x,
                              (topLeftCorner.y - lowerRightCorner.y) / screen.y);

            // Scales the orthographic size by the viewport height, so the UI keeps its on-screen
            // size. With fullSize 1 and height 0.6 the size is 0.6.
            float adjustedSize = fullSize * r.height;

            if (r != mCam.rect)
            {
                mCam.rect = r;
            }

            if (mCam.orthographicSize != adjustedSize)
            {
                mCam.orthographicSize = adjustedSize;
            }
        }
    }
}
