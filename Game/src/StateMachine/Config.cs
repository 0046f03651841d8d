/*
 * Holds one comparer for each type argument, created on first GetInstance call and shared by every
 * caller that uses the same T.
 */
namespace StateMachine
{
    using StateMachine.Rules.Interpreter;

	public class Config<T>
	{
		private static Config<T> configuration;
	
		private Config()
		{
		}
	
		public static Config<T> GetInstance()
		{
			if (Config<T>.configuration == null)
			{
				Config<T>.configuration = new Config<T>();
			}
			return Config<T>.configuration;
		}

        public ITransitionEventComparer stateMachineInputComparer;
	}
}
