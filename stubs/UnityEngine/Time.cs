// Stand-in for the Unity engine: UnityEngine.Time (simulated: a fixed step per frame).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return EngineHost.DeltaTime; }
		}

		public static float time
		{
			get { return (float)Engine.Now; }
		}
	}
}
