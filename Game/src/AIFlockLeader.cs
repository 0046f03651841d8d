/*
 * Leads one flock group around a loop of waypoints named nowPlace/flock1 to flock4. The leader and
 * each member (every child after the first) share one waypoint enumerator, and members aim at the
 * waypoint plus a fixed sideways offset. Whichever object first comes within 0.01 of its own
 * target point advances the waypoint for all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIFlockLeader : MonoBehaviour {

	public string flockGroupName = "FlockGroup4";  //此leader所領導的FlockGroup

	public const int targetCount = 4;           //目標座標的數量
	
	private Vector3[] targetPos;  //目標座標陣列
	
	private Vector3 previousPos;  //前一次的座標
	
	private IEnumerator target; 
	
	private Vector3[] offsetPos;    //各個個體的位置偏移
	
	private GameObject flockGroup;  //此leader所領導的FlockGroup內所有的個體
	
	public Vector3 Velocity;        //速度
	
	public string targetPrefixName = "flock";

	public string nowPlace;//first floor, second floor
	
	
	float speed = 1;                //速度
	
	
	void Awake()
	{ 
		//找出所有目標點
		targetPos=new Vector3[targetCount];
		for(int i=0;i<targetCount;i++)
		{
			// Names are built from nowPlace and a fixed "flock" prefix, so all four objects must
			// exist under that place.
			targetPos[i]=GameObject.Find(nowPlace+"/flock"+(i+1)).transform.localPosition;                           
		}
		
		//找出所有targetPos[]中的目標點
		target = targetPos.GetEnumerator();  
		// An array enumerator starts before the first element; this MoveNext makes Current the
		// first waypoint.
		target.MoveNext();
		
		//設定前一次的座標
		previousPos=this.gameObject.transform.localPosition;
		
		//播放自己的動畫
		GetComponent<Animation>().CrossFade("run");
		
		//找出組員
		flockGroup=GameObject.Find(nowPlace+"/"+flockGroupName);
		
		//除了組長以外，其他成員的動畫播放
		for(int i=1;i<flockGroup.transform.childCount;i++){
			flockGroup.transform.GetChild(i).gameObject.GetComponent<Animation>().CrossFade("run");
		}
		
		//size為 個體的個數-1 (不含組長) 
		offsetPos=new Vector3[flockGroup.transform.childCount-1];
		initOffsetPos();
		
		
		
	}
	
	//初始化每個個體所應該有的直線方向位置偏移
	//  0 1
	void initOffsetPos()
	{
		// Only two offsets are set, so the group needs at least three children; any further slots
		// stay at zero and those members walk onto the waypoint itself.
		offsetPos[0].x=-0.5f;
		offsetPos[0].z=0;
		
		offsetPos[1].x=0.5f;
		offsetPos[1].z=0;
		
	}

	
	void Update () {
		
		//移動組長
		moveTargetPos(this.gameObject,new Vector3()); //設置組長偏移量
		
		//組員向、組長看齊 ，帶入組長的偏移量
		for(int i=1;i<flockGroup.transform.childCount;i++)
		{ 
			//利用move的動畫 移動往組長看齊並行走
			moveTargetPos(flockGroup.transform.GetChild(i).gameObject,offsetPos[i-1]);
		}
		
	}
	
	//在此更新組員前進方向
	void moveTargetPos (GameObject obj,Vector3 offset) {
		
		Vector3 targetPoint=((Vector3)target.Current + offset);//offset組員偏移量
		
		if(Vector3.Distance(targetPoint,obj.transform.localPosition)<0.01f)
		{
			// After the last waypoint, Reset and MoveNext wrap to the first, so the route loops.
			if(!target.MoveNext())
			{
				//到達終點，從頭再走
				target.Reset();
				target.MoveNext();
			}
		}
		
		float step =  speed * Time.deltaTime;
		
		Vector3 newPos=Vector3.MoveTowards(obj.transform.localPosition,targetPoint,step);
		
		// Facing newPos before moving turns the object along its step.
		obj.transform.LookAt(newPos);
		
		obj.transform.localPosition=newPos;
		
		
		Vector3 newPos2=obj.transform.localPosition;//新的座標
		// previousPos is updated by every call, members included, so Velocity is the difference
		// from the position stored by the preceding call.
		Velocity = newPos2-previousPos;   //推斷velocity
		previousPos=newPos2;         //把現座標設定為原座標
		
	}
	
}
