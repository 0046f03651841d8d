/*
 * Compare ignores both events and returns 1 for every pair, so x always ranks after y.
 */
using System.Collections.Generic;

namespace StateMachine.Rules.Interpreter.SCXML
{
    internal class SCXMLTransitionEventComparer : IComparer<ITransitionEvent>, ITransitionEventComparer
    {
        public int Compare(ITransitionEvent x, ITransitionEvent y)
        {
            return 1;
        }


    }
}
