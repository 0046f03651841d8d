/*
 * Runs each frame after other updates and turns this object to face the flock center, which is
 * stored relative to the controller's position.
 */
using UnityEngine;


public class BoidWatcher : MonoBehaviour
{
	public Transform boidController;
	
	void LateUpdate()
	{
	
		if(boidController)
		{
			Vector3 center = boidController.GetComponent<BoidController>().flockCenter;
		
			transform.LookAt(center + boidController.transform.position);
		}
	
	}
	
}
