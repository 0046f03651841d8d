/*
 * Wanders an animated NavMeshAgent. Each time a countdown runs out, Update sends the agent to a
 * random point inside the X/Z bounds at a fixed height, restarts the countdown and draws the next
 * target.
 */
using UnityEngine;

public class Ai : MonoBehaviour {

NavMeshAgent nma; public float rightBoundX = 50.0f; public float leftBoundX = -50.0f; public float topBoundZ = 50.0f; public float bottomBoundZ = -50.0f; 
	public float  executeMoveTime; private float planeY = -0.2071223f; public Vector3 HitPos; 
	public bool isMoving; void Start ()
	{
		nma = gameObject.GetComponent<NavMeshAgent>();
		GetComponent<Animation>().CrossFade("idle");
		executeMoveTime = getMoveRandomTime ();
		HitPos =getRandomPos (); 
	} 
	float getMoveRandomTime(){ 
		// The integer overload excludes the max, so the wait is 3, 4 or 5 whole seconds.
		return Random.Range (3,6); 
	} 
	Vector3 getRandomPos(){ 
		return new Vector3( Random.Range(leftBoundX,rightBoundX) , planeY ,  Random.Range(bottomBoundZ,topBoundZ)); 
	}
void Update () 
{ 
		executeMoveTime -=Time.deltaTime; 
		if (executeMoveTime<0) { 
			Move(HitPos); 
			HitPos = getRandomPos();
			isMoving = true;
		} 
} 
		public void Move(Vector3 pos) { 
		nma.SetDestination(pos); 
		GetComponent<Animation>().CrossFade("run"); 
		executeMoveTime = getMoveRandomTime(); 
		GetComponent<Animation>().CrossFade("idle"); 
		isMoving = false;
	}
}
