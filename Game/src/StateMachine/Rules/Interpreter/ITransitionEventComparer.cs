using System.Collections.Generic;

namespace StateMachine.Rules.Interpreter
{
    /// <summary>
    /// Decides whether a transition fires: Compare(transition event, input event) above 0 accepts it.
    /// </summary>
    public interface ITransitionEventComparer : IComparer<ITransitionEvent>
    {
    }
}
