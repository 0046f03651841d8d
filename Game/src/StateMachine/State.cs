/*
 * A state wraps one rule and buffers every input passed to Process. Process hands the whole buffer
 * to the interpreter as a single transition event. It keeps this state when no rule comes back or
 * the first rule has this state's name. Otherwise it returns a new state for the first rule, which
 * starts with an empty buffer.
 */
using System;
using System.Collections.Generic;
using StateMachine.Rules.Interpreter;

namespace StateMachine
{
	public class State<T>
	{
        private IRule rule;
        internal List<T> inputBuffer;
        private State(IRule rule)
		{
            this.inputBuffer = new List<T>();
			this.rule = rule;
		}

        public string Name
        {
            get { return this.rule.Name; }
            set { }
        }

        internal static State<T> Create(IRule rule)
		{
			return new State<T>(rule);
		}

        internal State<T> Process(IRuleInterpreter interpreter, T input, ITransitionEventComparer stateMachineInputComparer)
		{
            this.inputBuffer.Add(input);
            List<IRule> rules = interpreter.LoadEvent<List<T>>(rule, interpreter.CreateTransitionEvent<List<T>>(this.inputBuffer), stateMachineInputComparer);
			if ((0 == rules.Count) || (rules[0].Name == this.Name))
			{
				return this;
			}

			return State<T>.Create(rules[0]);
		}
	}
}
