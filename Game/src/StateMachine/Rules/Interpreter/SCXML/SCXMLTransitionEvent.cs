/*
 * Wraps any value as a transition event. GetEventData casts it back and throws on a type mismatch;
 * ToString throws when the wrapped value is null.
 */
namespace StateMachine.Rules.Interpreter.SCXML
{
    internal class SCXMLTransitionEvent : ITransitionEvent
    {
        internal object eventData;

        public T GetEventData<T>()
        {
            return (T)eventData;
        }

        public override string ToString()
        {
            return eventData.ToString();
        }

        public static ITransitionEvent Create<T>(T data)
        {
            return new SCXMLTransitionEvent() { eventData = data };
        }
    }
}
