/*
 * Moves each member of the "FlockGroup" children by cohesion and separation steering. Every
 * instance shares one static member list, built by the first Awake, whose first child is the only
 * cohesion target. Each frame Update adds the cohesion steer (made by Seek) and the separation
 * push to the previous frame's displacement, normalizes the sum and moves the member at a fixed 2
 * units per second.
 */
using UnityEngine;

public class AIFlock : MonoBehaviour {



	/// <summary>
	/// Holds the steering sum during Update and afterwards the displacement of the last frame;
	/// Alignment reads this field from other members.
	/// </summary>
	Vector3 Velocity;
	
	float cohesionRadius=1.2f;
	float maxSpeed = 2.0f;
	
	/// <summary>
	/// Neighbors closer than separationDistance push this member away, and each push is scaled by
	/// separationForceRate.
	/// </summary>
	static float separationDistance=0.5f;		
	static float separateRate = 0.2f;			
	static float separationForceRate = 2f;		
	
	static float alignmentDistance=1f;			

    static GameObject[] flockMembers;                                       //boid 陣列
    static GameObject cohesionTarget;    
	Vector3 previousPos;

	void Awake()
	{
		// Rebuilds the shared list when none exists or its first entry has been destroyed, which
		// Unity's overloaded null comparison reports as null; later instances reuse the list.
		if (flockMembers == null || flockMembers[0] == null) {
			//check if the boids array is set
			GameObject flockGroup=GameObject.Find("FlockGroup");
			flockMembers=new GameObject[flockGroup.transform.childCount];
			for(int i=0;i<flockGroup.transform.childCount;i++){
				flockMembers[i]=flockGroup.transform.GetChild(i).gameObject;
			}
			// The first child becomes the single point that every other member is pulled toward.
			cohesionTarget=flockMembers[0];
		}
		Velocity=new Vector3();
		previousPos=this.gameObject.transform.localPosition;
		GetComponent<Animation>().CrossFade("run");
	}

	void Update () {
		Vector3 currentPosition = this.gameObject.transform.localPosition;
		
		//using cohesion(CA) separation(SA) rule
		Velocity += (Cohesion(ref flockMembers,this.gameObject,currentPosition,Velocity,maxSpeed,cohesionRadius));
		Velocity += (Separation(ref flockMembers,this.gameObject,ref currentPosition));
		
		// Normalizing keeps only the direction, so maxSpeed and the steer sizes do not set the
		// speed, which is always 2 units per second. A zero sum stays zero and the member stops.
		Velocity.Normalize();
		Velocity *= 2;
		Vector3 targetPosition = currentPosition + Velocity * Time.deltaTime;
		this.gameObject.transform.localPosition = targetPosition;
		
		// currentPosition was read before the move, so this is the step taken in the previous
		// frame, not the one just applied; it seeds the next frame's sum.
		Velocity = currentPosition- previousPos;
		
		previousPos=currentPosition;
	}
	
	public static Vector3 Seek ( ref Vector3 targetPosition,ref Vector3 currentPosition,ref Vector3 Velocity, float max_speed)
	{
		// Desired velocity points at the target at max_speed, and the result is the change needed
		// from the current velocity. Example: target (3,0,4) from the origin with max_speed 2
		// gives desired (1.2,0,1.6); with velocity (1,0,0) the steer is (0.2,0,1.6).
		Vector3 desiredVelocity = targetPosition - currentPosition;
		
		desiredVelocity.Normalize();
		Vector3 desired = desiredVelocity * max_speed;
		
		return (desired - Velocity);		
	}

	public static Vector3 Cohesion(ref GameObject[] flockMembers, GameObject me,Vector3 currentPosition,Vector3 velocity,float max_speed,float cohesionRadius)
	{
		int neigborCount = 0;
		Vector3 avgPos=new Vector3();
		Vector3 steer=new Vector3();
		
		for (int i=0;i<flockMembers.Length;i++) {
			// Only the cohesion target counts, and only while it is farther than cohesionRadius,
			// so avgPos ends up as its position. Closer members add nothing, and the target itself
			// always gets zero.
			if (Vector3.Distance(currentPosition,flockMembers[i].transform.localPosition)>cohesionRadius
				             && flockMembers[i]!=me) {   
					if(cohesionTarget!=flockMembers[i]){
						continue;
					}
					neigborCount++;
					avgPos +=flockMembers[i].transform.localPosition;
			}
		}
		
		if (neigborCount == 0) {
			return new Vector3();
		}
		
		avgPos /= neigborCount;
		
		//using seek rule
		steer =Seek (ref avgPos,ref currentPosition,ref velocity,max_speed);
		
		return steer;
	}
	
	public static Vector3 Alignment(ref GameObject[] flockMembers, GameObject me,ref Vector3 currentPosition,ref Vector3 velocity,float  max_speed)
	{
		// Averages the Velocity of members within alignmentDistance, reading
		// AIFlockLeader.Velocity when a member has no AIFlock, and returns the difference from the
		// given velocity.
		int neigborCount = 0;
		Vector3 avgVelocity=new Vector3();
		Vector3 steer=new Vector3(); 
		
		for (int i=0;i<flockMembers.Length;i++) {
			if (Vector3.Distance(currentPosition,flockMembers[i].transform.localPosition)<alignmentDistance
				             && flockMembers[i]!=me
				             ) {
					neigborCount++;

				AIFlock flock = flockMembers[i].GetComponent<AIFlock>();
				if(flock!=null)
				{
					avgVelocity += flock.Velocity;
				}
				else
				{
					AIFlockLeader flockLeader = flockMembers[i].GetComponent<AIFlockLeader>();
					avgVelocity += flockLeader.Velocity;
				}
			}
		}
		
		if (neigborCount == 0) {
			return new Vector3();
		}
		
		avgVelocity /= neigborCount;
		
		steer = avgVelocity;
		steer -= velocity;
		return steer;
	}
	
	public static Vector3 Separation(ref GameObject[] flockMembers,GameObject me,ref Vector3 currentPosition)
	{
		int neigborCount = 0;
		Vector3 avgPos=new Vector3();
		Vector3 steer=new Vector3();
		
		for (int i=0;i<flockMembers.Length;i++) {
			if (Vector3.Distance(currentPosition,flockMembers[i].transform.localPosition)<separationDistance 
				             && flockMembers[i]!=me) {
					neigborCount++;
					
					// avgPos carries over between neighbors: each one adds its offset to the
					// running vector, which is renormalized and scaled to length 2 before being
					// added to steer, so two neighbors can give steer a length of up to 4.
					avgPos+=(currentPosition-flockMembers[i].transform.localPosition);
					avgPos.Normalize();
					avgPos *= separationForceRate;
					
					
					steer += (avgPos);
			}
		}
		
		if (neigborCount == 0) {
			return new Vector3();
		}
		
		// Dropping y keeps the push on the horizontal plane.
		steer.y=0;
		return steer;
	}
	
}
