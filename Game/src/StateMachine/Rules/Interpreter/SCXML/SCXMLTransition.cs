/*
 * Describes a transition by its target rule name, its triggering event and a list of data events.
 * The list is created empty on first read, so it is never null. TargetRuleName and Event can be
 * set only inside this assembly.
 */
using System.Collections.Generic;

namespace StateMachine.Rules.Interpreter.SCXML
{
    public class SCXMLTransition : ITransition
    {
        private string _targetRuleName;
        private ITransitionEvent _event;
        private List<IEvent> _dataEvents;

        public string TargetRuleName
        {
            get { return _targetRuleName; }
            internal set { _targetRuleName = value; }
        }

        public ITransitionEvent Event
        {
            get { return _event; }
            internal set { _event = value; }
        }

        public List<IEvent> DataEvents
        {
            get
            {
                if (_dataEvents == null)
                    _dataEvents = new List<IEvent>();

                return _dataEvents;
            }
        }
    }
}
