/*
 * Drives a crowd NPC through a state machine loaded from "Xml/AINPC" and processed every frame.
 * The machine asks Compare to test transition conditions and calls OnStateChanged on each change;
 * OnStateChanged clears the per-state latches and sets up movement and animation through
 * AINavigation. NPCs pair up for chats: a mover marks an Idle NPC's waitForSomeBody and target,
 * and that NPC's WaitForSomebody test then watches the mover's state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using StateMachine;
using StateMachine.Rules.Interpreter;
    
public class AINPC : MonoBehaviour , IComparer<ITransitionEvent> , IOnStateChanged , ITransitionEventComparer{

	/// <summary>
	/// Per-state latches: zero means not yet set, and reset clears them on every state change.
	/// </summary>
	private float stateStartTime; 
	
	private float stateEndDistance; 
	
	private float stateProbility; 
	
	private float stateEndTime; 
	
	private float currentProbility; 
	
	private StateMachine<GameObject> stateMachine; 

	private GameObject panel=null;//watch

	public GameObject target{get;set;}
	public bool waitForSomeBody{get;set;}
	
	public string NowPlace;
	
	public bool enableLog=true;
	
	public string stateName=string.Empty;

	void Awake () {
		waitForSomeBody=false;
		target=null;
		
		stateStartTime = Time.time; 
		
		stateMachine = new StateMachine<GameObject>(this, this); 
		
		stateMachine.Enter("Xml/AINPC");
	}

	void reset () { 
		
		stateStartTime = 0f; 

		stateEndDistance = 0f; 
		
		stateEndTime = 0f; 
		
		stateProbility = 0f; 

		currentProbility = 0f; 
		
		waitForSomeBody=false;
	} 
	
	/// <summary>
	/// Tests the condition carried as a string in x and returns 1 when it holds and -1 otherwise; y
	/// is not read. A null command counts as met.
	/// </summary>
	public int Compare(ITransitionEvent x, ITransitionEvent y)
	{
		string cmd = x.GetEventData<string>(); 
		
		if (cmd == null) 
		{ 
			return 1; 
		} 
		//特別處理
		//WaitForSomebody的時候等待見到人
		if (cmd.Equals("WaitForSomebody")) { 
			// Met once another NPC has claimed this one and that NPC has entered Chat.
			if (waitForSomeBody && target.GetComponent<AINPC>().getCurrentStateName().Equals("Chat"))
			{
				return 1; 
			} else {
				return -1;
			}
			
		}else if (cmd.Equals("NotFoundTarget")) { 
			if (target==null) 
			{ 
				return 1; 
			} else {
				return -1;
			}
		}
		
		
		// Any other command is parsed by TransitionData into a name and a numeric value.
		TransitionData data = new TransitionData(); 
		
		data.set(cmd); 
		
		if (data.name.Equals("Time")) { 
			
			// The deadline is fixed on the first check in a state: entered at 10 s with value 3,
			// the test turns true after 13 s.
			if (stateEndTime == 0f) { 
				stateEndTime = stateStartTime + data.value; 
			}
			if ( Time.time > stateEndTime) 
			{ 
				return 1; 
			}
			
		} 
		else if ( data.name.Equals("Distance")) 
		{ 
			// The threshold is latched on the first check and passed to AINavigation.pathEnd,
			// which measures to the agent's destination.
			if (stateEndDistance == 0f) { 
				stateEndDistance = data.value; 
			}
			
			AINavigation nav = gameObject.GetComponent<AINavigation>();
			if (nav.pathEnd(stateEndDistance))
				return 1;
			
			
		} 
		else if (data.name.Equals("Probability")) { 
			if (stateProbility == 0f) { 
				// One roll per state: the integer overload returns 1 to 99, and the roll is kept,
				// so every check in the state gives the same answer. With value 30, a roll of 25
				// passes each time and 31 never does.
				stateProbility = UnityEngine.Random. Range(1, 100); 
			} 
			
			if (stateProbility <= data.value) 
			{ 
				return 1; 
			} 
		} 
		
		return -1; 
		
	}
	
	
	//inface IOnStateChanged
	public void OnStateChanged<T>(State<T> previousState, State<T> nextState)
	{ 
		stateName=nextState.Name;
		// reset also clears waitForSomeBody, so a claim by another NPC lasts only until this NPC
		// changes state.
		reset (); 
		
		stateStartTime = Time.time; 
		
		AINavigation nav = gameObject.GetComponent<AINavigation>();
		if (nextState.Name.Equals("Wander")) { 
			//走動
			nav.enabled=true;
			nav.setNavigationType(AINavigation.Navigation_TYPE.Navigation_WANDER);
			
			target=null;
		} else if (nextState.Name.Equals("MoveToPanel")) {
			//選一個看板，前往
			nav.enabled=true;
			nav.setNavigationType(AINavigation.Navigation_TYPE.Navigation_MOVE_TARGET);
			
			//先選定觀看的看板，在往看板的觀看點
			int panelIndex=UnityEngine.Random.Range(1,5);
			panel=GameObject.Find(NowPlace+"/PanelGroup/Panel"+panelIndex);
			
			target=GameObject.Find(NowPlace+"/PanelGroup/WatchPoint"+panelIndex);

			Vector3 p=target.transform.position;
			p=Utility.addRandomXZOffset(p,0.4f);
			nav.move(p);
			
			nav.playAnimation("run");
			
		}else if (nextState.Name.Equals("WatchPanel")) {
			//觀看看板
			nav.stop();
			gameObject.transform.LookAt(panel.transform);
			
			nav.playAnimation("idle");
			
		}else if (nextState.Name.Equals("MoveToIdleOrWatchPanelPerson")) {
			//找個idle或正在等人的NPC移動前往跟他對話
			GameObject find=findIdleTarget();
			target=find;
			if(find!=null)
			{
				//有找到idle或者在watch的NPC
				//,在出現一個範圍內走到對方要等的定位點
				//4個方向隨機找一個呼叫方向
				nav.enabled=true;
				nav.setNavigationType(AINavigation.Navigation_TYPE.Navigation_MOVE_TARGET);
				
				Vector3 p=find.transform.position;
				float random_x=UnityEngine.Random.Range(0.2f,0.4f);
				float random_z=UnityEngine.Random.Range(0.2f,0.4f);
				
				// Adds 0.2 to 0.4 on each axis with a random sign, so the mover stops beside the
				// target rather than on it.
				p.x=p.x+(UnityEngine.Random.Range(0,2)==0?random_x:random_x*-1);
				p.z=p.z+(UnityEngine.Random.Range(0,2)==0?random_z:random_z*-1);
				nav.move(p);
				AINPC npc=find.GetComponent<AINPC>();
				// Claims the idle NPC so that its WaitForSomebody check can follow this NPC into
				// Chat.
				npc.waitForSomeBody=true;
				npc.target=gameObject;//讓idle的可以回應我
			
				nav.playAnimation("run");
			}
			
		}else if (nextState.Name.Equals("Chat")) {
			//對話
			nav.stop();
			if(target!=null)
			{
				gameObject.transform.LookAt(target.transform);
			}
			nav.playAnimation("idle");
			
		} else if (nextState.Name.Equals("Idle")) {
			//發呆
			nav.stop();
			nav.playAnimation("idle"); 
			
		}
		
		
	}
	
		// Update is called once per frame
	void Update () {
		if (stateMachine != null) 
		{ 
			stateMachine.Process( null ); 
		}
	}
	

	/// <summary>
	/// Picks at random among the other children of NowPlace/NPCGroup whose state is Idle, or
	/// returns null when none is Idle.
	/// </summary>
	GameObject findIdleTarget()
	{
		GameObject npcGroup=GameObject.Find(NowPlace+"/NPCGroup");
		List<GameObject> list=new List<GameObject>();
		for(int i=0;i<npcGroup.transform.childCount;i++){
			Transform t=npcGroup.transform.GetChild(i);
			if(t!=null && t.gameObject!=null && t.gameObject!=this.gameObject){
				AINPC npc=t.gameObject.GetComponent<AINPC>();
				if(npc.getCurrentStateName().Equals("Idle"))  
				{
					list.Add(t.gameObject);
				}

			}
		}
		if (list.Count>0)
		{
			return list[UnityEngine.Random.Range(0,list.Count)];
		}
		return null;
	}
	
	
	/// <summary>
	/// Returns an empty string before the machine has a current state, so callers can compare names
	/// without a null check.
	/// </summary>
	public string getCurrentStateName()
	{
		if (stateMachine == null || stateMachine.CurrentState == null) 
		{ 
			return string.Empty;
		}
		
		return stateMachine.CurrentState.Name;
	}
	
	
}
