using System.Collections.Generic;

namespace StateMachine.Rules.Interpreter
{
    public interface IRuleInterpreter
    {
        /// <summary>
        /// The target rules of the rule's transitions that the comparer accepts for the event, in document order.
        /// </summary>
        List<IRule> LoadEvent<T>(IRule rule, ITransitionEvent transitionEvent, ITransitionEventComparer comparer);

        ITransitionEvent CreateTransitionEvent<T>(T data);
    }
}
