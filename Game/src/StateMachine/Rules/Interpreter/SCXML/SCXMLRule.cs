/*
 * Describes a named rule with its transitions and data events. Both list getters create an empty
 * list on first read, so callers never get null and can add to the returned list directly. Name
 * can be set only from inside this assembly.
 */
using System.Collections.Generic;

namespace StateMachine.Rules.Interpreter.SCXML
{
    public class SCXMLRule : IRule
    {
        private string _name;

        private List<ITransition> _transitions;

        private List<IEvent> _dataEvents;

        public string Name
        {
            get { return _name; }
            internal set { _name = value; }
        }

        public List<ITransition> Transitions
        {
            get
            {
                if (_transitions == null)
                    _transitions = new List<ITransition>();

                return _transitions;
            }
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
