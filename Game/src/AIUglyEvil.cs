/*
 * Runs an enemy NPC through the state machine in "Xml/AIUglyEvil", processed every frame. Compare
 * answers the flag checks CheckIdle, CheckHurt and CheckDie from the public _Idle, _hurt and _die
 * fields, and handles the Time, Distance and Probability conditions as the crowd NPC does.
 * OnStateChanged clears per-state latches, drives AINavigation and animations, spawns effect
 * prefabs from Resources and, on Disappear, hands the object to UglyNpcControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using StateMachine;
using StateMachine.Rules.Interpreter;

public class AIUglyEvil : MonoBehaviour , IComparer<ITransitionEvent> , IOnStateChanged , ITransitionEventComparer{
	public bool _Idle;
	public bool _hurt;
	public bool _die;
	public UglyNpcControl m_UglyNpcControl;
	/// <summary>
	/// Counts entries into the Hurt state.
	/// </summary>
	public int HitCoount=0;
	public GameObject target{get;set;}
	
	public bool waitForSomeBody{get;set;}

	/// <summary>
	/// Per-state latches: zero means unset, and reset clears them when the state changes.
	/// </summary>
	private float stateStartTime; 
	
	private float stateEndDistance; 
	
	private float stateProbility; 
	
	private float stateEndTime; 
	
	private float currentProbility; 
	
	private StateMachine<GameObject> stateMachine; 
	
	private GameObject panel=null;//watch
	
	public bool enableLog=true;
	
	public string stateName=string.Empty;
	

	
	void Awake () {
		waitForSomeBody=false;
		target=null;
		
		stateStartTime = Time.time; 
		
		stateMachine = new StateMachine<GameObject>(this, this); 
		
		stateMachine.Enter("Xml/AIUglyEvil");
	}
	
	void reset () { 
		
		stateStartTime = 0f; 
		
		stateEndDistance = 0f; 
		
		stateEndTime = 0f; 
		
		stateProbility = 0f; 
		
		currentProbility = 0f; 
		
		waitForSomeBody=false;
	} 
	
	// Update is called once per frame
	void Update () {
		if (stateMachine != null) 
		{ 
			stateMachine.Process( null ); 
		}
	}
	
	public string getCurrentStateName()
	{
		if (stateMachine == null || stateMachine.CurrentState == null) 
		{ 
			return string.Empty;
		}
		
		return stateMachine.CurrentState.Name;
	}
	
	public int Compare(ITransitionEvent x, ITransitionEvent y)
	{
		string cmd = x.GetEventData<string>(); 
		
		if (cmd == null) 
		{ 
			return 1; 
		} 

		// Each flag check passes while its field is true; entering Idle or Hurt clears its own
		// flag, so each time a flag is set it leads to one transition.
		if (cmd.Equals("CheckIdle")) { 
			if (_Idle)
			{
				return 1; 
			} else {
				return -1;
			}
		}else if (cmd.Equals("CheckHurt")) { 
			if (_hurt)
			{
				return 1; 
			} else {
				return -1;
			}
		}else if (cmd.Equals("CheckDie")) { 
			if (_die)
			{
				return 1; 
			} else {
				return -1;
			}
		}
		
		
		TransitionData data = new TransitionData(); 
		
		data.set(cmd); 
		
		if (data.name.Equals("Time")) { 
			
			// The deadline is fixed on the first check as stateStartTime plus the value.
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
			if (stateEndDistance == 0f) { 
				stateEndDistance = data.value; 
			}
			
			AINavigation nav = gameObject.GetComponent<AINavigation>();
			if (nav.pathEnd(stateEndDistance))
				return 1;
			
			
		} 
		else if (data.name.Equals("Probability")) { 
			if (stateProbility == 0f) { 
				// Rolled once per state in 1 to 99 and kept, so repeated checks agree; the check
				// passes when the roll is at most the value.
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
		reset (); 
		
		stateStartTime = Time.time; 
		
		AINavigation nav = gameObject.GetComponent<AINavigation>();
		
		if (nextState.Name.Equals("Spawn")) {
			nav.stop();
			nav.playAnimation("show");
		}
		else if (nextState.Name.Equals("Idle")) {
			//發呆
			nav.stop();
			nav.playAnimation("idle");
			_Idle=false;
		}
		else if (nextState.Name.Equals("Wander")) { 
			//走動
			nav.enabled=true;
			nav.setNavigationType(AINavigation.Navigation_TYPE.Navigation_WANDER);
			
			target=null;
		} 
		else if (nextState.Name.Equals("Attack")) { 
			nav.stop();
			nav.playAnimation("attack");
			// Effects are parented to the NPC at a local offset so they follow it; the attack
			// effect sits 1.1 ahead on local z.
			GameObject _effObj = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_attack")) as GameObject; 
			_effObj.transform.parent = gameObject.transform; 
			_effObj.transform.localPosition = new Vector3 (0, 0,1.1f);
		} 
		else if (nextState.Name.Equals("Hurt")) { 
			HitCoount++;
			nav.stop();
			nav.playAnimation("hit");
			GameObject _effObj = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_hit")) as GameObject; 
			_effObj.transform.parent = gameObject.transform; 
			_effObj.transform.localPosition = new Vector3 (0, 1,0);
			_hurt=false;
		} 
		else if (nextState.Name.Equals("Die")) { 
			nav.stop();
			nav.playAnimation("dead");
			GameObject _effObj = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_dead")) as GameObject; 
			// The dead effect is placed at the world position without a parent, so it stays where
			// the NPC died.
			_effObj.transform.position = gameObject.transform.position;

			GameObject _effObj1 = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_hit")) as GameObject; 
			_effObj1.transform.parent = gameObject.transform; 
			_effObj1.transform.localPosition = new Vector3 (0, 1,0);
		} 
		else if (nextState.Name.Equals("Disappear")) { 
			// This state removes nothing itself; the object is passed to UglyNpcControl.
			m_UglyNpcControl.OnDestoryUglyNpc(gameObject);
		} 
	}

}
