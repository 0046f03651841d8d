/*
 * Wraps a NavMeshAgent for the NPC scripts. In wander mode it sends the agent to a random point in
 * the box between leftBottom and rightTop every 5 to 8 seconds; in target mode the agent moves
 * only when move is called. Once the agent is within 0.01 of its destination it switches to the
 * idle animation.
 */
using UnityEngine;

public class AINavigation : MonoBehaviour {
	public enum Navigation_TYPE{
		Navigation_WANDER,//亂走
		Navigation_MOVE_TARGET//前往特定Target
	}
	
	float executeMoveTime;
	
	public Vector3 rightTop=new Vector3(4f,-0.2071223f,4f);
	public Vector3 leftBottom=new Vector3(-4f,-0.2071223f,-4f);

	Navigation_TYPE navigationType;
	public NavMeshAgent agent;

	public static AINavigation instance;

	void Awake () {
		agent = gameObject.GetComponent<NavMeshAgent>();
		executeMoveTime=getMoveRandomTime();
	}
	
	Vector3 previousPos;//前一次的座標

	//取得一個位置
	Vector3 getRandomPos () {
		
		//make point
		float x_min=leftBottom.x;
		float  x_max=rightTop.x;
		// The height comes from rightTop alone; only x and z are randomized.
		float  y=rightTop.y;
		float  z_max=rightTop.z;
		float  z_min=leftBottom.z;
		
		return new Vector3(UnityEngine.Random.Range(x_min,x_max),y, UnityEngine.Random.Range(z_min,z_max));
	}
	
	public void setNavigationType(Navigation_TYPE e)
	{
		navigationType=e;
		//先進行走的task cancel掉
		agent.Stop();
		// A zero countdown makes the next wander Update choose a destination at once, since
		// subtracting deltaTime drives it below zero.
		executeMoveTime=0;
	}
	
	public Navigation_TYPE getNavigationType()
	{
		return navigationType;
	}
	
	float getMoveRandomTime()
	{
		
		return UnityEngine.Random.Range(5f,8f);
	}
	
	void updateRandomMove()
	{
		move(getRandomPos());
		executeMoveTime=getMoveRandomTime();
	}
	
	// Update is called once per frame
	void Update () {
		if(navigationType==Navigation_TYPE.Navigation_WANDER)
		{
		
			executeMoveTime-=Time.deltaTime;
			if(executeMoveTime<0)
			{
				updateRandomMove();
			}
		}
		if(pathEnd(0.01f))
		{
			playAnimation("idle");
		}
	}
	
	public void move(Vector3 position)
	{
		agent.SetDestination(position);
		playAnimation("run");
	}
	
	public void playAnimation(string name)
	{
		// Skipping an animation that is already playing keeps repeated calls from restarting its
		// crossfade.
		if(!GetComponent<Animation>().IsPlaying(name)){//有相同的就不會重播一次
			GetComponent<Animation>().CrossFade(name);
		}
	}
	
	//是否已到定點
	//別直接用暴力的去找，因為不一定跑到目的
	public bool pathEnd(float distance)
	{
		// Measures to the agent's destination, not to a target object, so it answers for the last
		// point given to SetDestination.
		return Vector3.Distance(this.transform.position, agent.destination) <= distance;
	}
	
	public void stop()
	{
		agent.Stop();
		// Disabling the component stops its Update; callers set enabled back to true before they
		// switch the navigation type.
		this.enabled=false;
	}
}
