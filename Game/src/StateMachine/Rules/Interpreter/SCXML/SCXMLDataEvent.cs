/*
 * A plain holder for an event's name, an untyped context object, a data expression string and a
 * triggered flag. Each property reads and writes its field directly, with no checks.
 */
namespace StateMachine.Rules.Interpreter.SCXML
{
    public class SCXMLDataEvent : IEvent
    {
        private string _name;
        private object _context;
        private string _dataExpression;
        private bool _isTriggred;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public object Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public string DataExpression
        {
            get { return _dataExpression; }
            set { _dataExpression = value; }
        }

        public bool IsTriggered
        {
            get { return _isTriggred; }
            set { _isTriggred = value; }
        }
    }
}
