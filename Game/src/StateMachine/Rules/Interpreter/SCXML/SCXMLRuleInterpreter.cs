using System.Collections.Generic;
using System.Xml;

namespace StateMachine.Rules.Interpreter.SCXML
{
    /// <summary>
    /// Reads an SCXML document: each &lt;state id&gt; is a rule, each &lt;transition event target&gt; in it a transition.
    /// The event text is the condition handed to the comparer; a transition without event carries null.
    /// </summary>
    internal class SCXMLRuleInterpreter : IRuleInterpreter
    {
        private Dictionary<string, IRule> _rules = new Dictionary<string, IRule>();
        private IRule _initialRule;

        public SCXMLRuleInterpreter(string scxml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(scxml);

            foreach (XmlElement stateElement in document.DocumentElement.GetElementsByTagName("state"))
            {
                SCXMLRule rule = new SCXMLRule();
                rule.Name = stateElement.GetAttribute("id");

                foreach (XmlElement transitionElement in stateElement.GetElementsByTagName("transition"))
                {
                    SCXMLTransition transition = new SCXMLTransition();
                    transition.TargetRuleName = transitionElement.GetAttribute("target");
                    transition.Event = SCXMLTransitionEvent.Create<string>(transitionElement.HasAttribute("event") ? transitionElement.GetAttribute("event") : null);
                    rule.Transitions.Add(transition);
                }

                _rules[rule.Name] = rule;
            }

            _initialRule = _rules[document.DocumentElement.GetAttribute("initial")];
        }

        public IRule InitialRule
        {
            get { return _initialRule; }
        }

        public List<IRule> LoadEvent<T>(IRule rule, ITransitionEvent transitionEvent, ITransitionEventComparer comparer)
        {
            List<IRule> targets = new List<IRule>();

            foreach (ITransition transition in rule.Transitions)
            {
                if (comparer.Compare(transition.Event, transitionEvent) > 0)
                    targets.Add(_rules[transition.TargetRuleName]);
            }

            return targets;
        }

        public ITransitionEvent CreateTransitionEvent<T>(T data)
        {
            return SCXMLTransitionEvent.Create<T>(data);
        }
    }
}
