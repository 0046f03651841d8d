using UnityEngine;
using StateMachine.Rules.Interpreter;
using StateMachine.Rules.Interpreter.SCXML;

namespace StateMachine
{
	public class StateMachine<T>
	{
		private ITransitionEventComparer inputComparer;
		private IOnStateChanged onStateChanged;
		private IRuleInterpreter interpreter;
		private State<T> currentState;

		public StateMachine(ITransitionEventComparer inputComparer, IOnStateChanged onStateChanged)
		{
			this.inputComparer = inputComparer;
			this.onStateChanged = onStateChanged;
		}

		public State<T> CurrentState
		{
			get { return this.currentState; }
		}

		/// <summary>
		/// Loads the SCXML chart at the Resources path and enters its initial state, without telling the listener.
		/// </summary>
		public void Enter(string rulesXmlPath)
		{
			TextAsset asset = Resources.Load(rulesXmlPath) as TextAsset;
			SCXMLRuleInterpreter scxml = new SCXMLRuleInterpreter(asset.text);
			this.interpreter = scxml;
			this.currentState = State<T>.Create(scxml.InitialRule);
		}

		public void Process(T input)
		{
			State<T> previousState = this.currentState;
			this.currentState = previousState.Process(this.interpreter, input, this.inputComparer);
			if (this.currentState != previousState)
			{
				this.onStateChanged.OnStateChanged<T>(previousState, this.currentState);
			}
		}
	}
}
