// Stands in for Anti-Cheat Toolkit's detectors: they start and report nothing, as no cheat can be seen here.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
	public class ObscuredCheatingDetector : MonoBehaviour
	{
		private static Action onDetection;

		// Obscured values are held as they are, so nothing can be caught changing them.
		public static void StartDetection(Action callback)
		{
			onDetection = callback;
		}
	}

	public class SpeedHackDetector : MonoBehaviour
	{
		private static Action onDetection;

		// Time is simulated by the host, so there is no real clock to catch a speed-up against.
		public static void StartDetection(Action callback)
		{
			onDetection = callback;
		}
	}
}
