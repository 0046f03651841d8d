/*
 * Steers the children of "FlockGroup2" with neighbor rules on the XZ plane, counting neighbors
 * within a distance of 2. The member list is static and built by the first Awake. Each rule
 * returns a unit vector, or zero when no neighbor is in range. Update adds them to a velocity kept
 * between frames, renormalizes it to speed and moves the object.
 */
using UnityEngine;

public class AIFlock2 : MonoBehaviour {
	
	Vector3 velocity;
    static GameObject[] flockMembers;
	float speed=1f;
	static int distance=2;
	
	void Awake()
	{
		if (flockMembers == null || flockMembers[0] == null) {
			//check if the boids array is set
			GameObject flockGroup=GameObject.Find("FlockGroup2");
			flockMembers=new GameObject[flockGroup.transform.childCount];
			for(int i=0;i<flockGroup.transform.childCount;i++){
				flockMembers[i]=flockGroup.transform.GetChild(i).gameObject;
			}
		}
		velocity=new Vector3();
		GetComponent<Animation>().CrossFade("run");
	}
	
	/// <summary>
	/// Averages the XZ velocity of neighbors, reading AIFlockLeader.Velocity for a member without
	/// AIFlock2, then normalizes so only the shared heading is kept.
	/// </summary>
	Vector3 computeAlignment(GameObject myAgent)
	{
		Vector3 v=new Vector3();
		int count=0;
		foreach(GameObject other in flockMembers)
		{
			if (other!=myAgent) {
				if(Vector3.Distance(myAgent.transform.localPosition,other.transform.localPosition)<distance){
					
					AIFlock2 flock = other.GetComponent<AIFlock2>();
					if(flock!=null)
					{
						v.x += flock.velocity.x;
						v.z += flock.velocity.z;
					}
					else
					{
						AIFlockLeader flockLeader = other.GetComponent<AIFlockLeader>();
						v.x += flockLeader.Velocity.x;
						v.z += flockLeader.Velocity.z;
					}
					count++;
				}
				
			}
		}
		if (count == 0) {
			return v;
		}
		
		v.x /= count;
		v.z /= count;
		v.Normalize();
		
		return v;
		
	}
	
	Vector3 computeCohesion(GameObject myAgent)
	{
		Vector3 v=new Vector3();
		int count=0;
		foreach(GameObject other in flockMembers)
		{
			if (other!=myAgent) {
				if(Vector3.Distance(myAgent.transform.localPosition,other.transform.localPosition)<distance){
					
					v.x+=other.transform.localPosition.x;
					v.z+=other.transform.localPosition.z;
					count++;
				}
				
			}
		}
		if (count == 0) {
			return v;
		}
		
		
		v.x /= count;
		v.z /= count;
		// Direction from this agent to the neighbors' centroid. Example: neighbors at (1,0,0) and
		// (1,0,2) with the agent at the origin give centroid (1,0,1) and result (0.707,0,0.707).
		v =new Vector3(v.x-myAgent.transform.localPosition.x,0f,v.z-myAgent.transform.localPosition.z);
		
		v.Normalize();
		return v;
	}
	
	Vector3 computeSeparation(GameObject myAgent)
	{
		Vector3 v=new Vector3();
		int count=0;
		foreach(GameObject other in flockMembers)
		{
			if (other!=myAgent) {
				if(Vector3.Distance(myAgent.transform.localPosition,other.transform.localPosition)<distance){
					
					v.x+=other.transform.localPosition.x-myAgent.transform.localPosition.x;
					v.z+=other.transform.localPosition.z-myAgent.transform.localPosition.z;
					count++;
				}
				
			}
		}
		if (count == 0) {
			return v;
		}
		
		v.x /= count;
		v.z /= count;
		// Negating the mean offset toward the neighbors turns it into a direction away from them.
		v.x *=-1;
		v.z *=-1;
		v.Normalize();
		
		return v;
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 alignment = computeAlignment(this.gameObject);
		Vector3 cohesion = computeCohesion(this.gameObject);
		Vector3 separation = computeSeparation(this.gameObject);
		
		// Alignment and separation are replaced with zero vectors here, so only cohesion changes
		// the heading.
		alignment=new Vector3();
		separation=new Vector3();
		velocity.x+= (alignment.x + cohesion.x + separation.x);
		velocity.z+= (alignment.z + cohesion.z + separation.z);
		
		// velocity persists between frames, so the new heading blends the old unit heading with
		// the steer: heading (1,0,0) plus cohesion (0,0,1) normalizes to a 45 degree turn. With no
		// neighbors the heading is kept.
		velocity.Normalize();
		velocity *=speed;
		
		this.gameObject.transform.localPosition += velocity * Time.deltaTime;
	}
}
