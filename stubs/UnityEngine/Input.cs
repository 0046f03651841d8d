// Stand-in for the Unity engine: UnityEngine.Input (keys and mouse set by the host through EngineHost; no touches).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_PressedKeys = new HashSet<KeyCode>();   // given by the host for the next frame
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();      // down during this frame
		internal static Vector3 s_MousePosition;
		internal static Vector3 s_PreviousMousePosition;
		internal static bool s_MouseButton;
		internal static bool s_MouseButtonBefore;
		internal static bool s_MouseButtonDown;

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool multiTouchEnabled { get; set; }

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		// "Mouse X"/"Mouse Y": the mouse's move since the last frame; other axes rest at 0.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X")
				return (s_MousePosition.x - s_PreviousMousePosition.x) * 0.1f;
			if (axisName == "Mouse Y")
				return (s_MousePosition.y - s_PreviousMousePosition.y) * 0.1f;
			return 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_MouseButton;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_MouseButtonDown;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// At the start of a frame.
		internal static void BeginFrame()
		{
			s_KeysDown.Clear();
			s_KeysDown.UnionWith(s_PressedKeys);
			s_PressedKeys.Clear();
			s_MouseButtonDown = s_MouseButton && !s_MouseButtonBefore;
			s_MouseButtonBefore = s_MouseButton;
		}

		// At the end of a frame.
		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			s_MouseButtonDown = false;
			s_PreviousMousePosition = s_MousePosition;
		}

		internal static void Clear()
		{
			s_PressedKeys.Clear();
			s_KeysDown.Clear();
			s_MousePosition = s_PreviousMousePosition = new Vector3(0f, 0f, 0f);
			s_MouseButton = s_MouseButtonBefore = s_MouseButtonDown = false;
		}
	}
}
