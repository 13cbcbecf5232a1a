/*
 * Keeps one ball under this object: Awake creates it, GetObjectBall creates it if missing or else
 * calls reset on its BallController, and clearBall moves it to the world origin.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{

	public GameObject ballPrefab;

    public static ObjectPool instance;
	
	private BallController ballCtrl;
	private GameObject currentBall;

	void Awake()
	{
		instance = this;
        GetObjectBall();

	}

	public GameObject GetObjectBall()
	{
		if(currentBall == null){
			currentBall = Instantiate(ballPrefab,Vector3.zero,Quaternion.identity);
			currentBall.transform.parent = this.transform;	 
			ballCtrl = currentBall.GetComponent<BallController>();
		}else{
            ballCtrl.reset();
		}
		return currentBall;
		
		
	}
	
	 public void clearBall(){
		 currentBall.transform.position = Vector3.zero;
	}
	
}
