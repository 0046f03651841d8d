// Stand-in for the Unity engine: UnityEngine.GUI, GUILayout, GUILayoutOption and Event (immediate-mode GUI; nothing is drawn).
namespace UnityEngine
{
	public class GUI
	{
		GUI()
		{
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	public class GUILayout
	{
		GUILayout()
		{
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	// No GUI events happen here: current is null unless set.
	public sealed class Event
	{
		internal bool m_IsMouse;

		internal Event()
		{
		}

		public static Event current { get; set; }

		public bool isMouse
		{
			get { return m_IsMouse; }
		}
	}
}
