// Stand-in for the Unity engine: the enums KeyCode, PlayMode, RuntimePlatform, TouchPhase (values the game uses,
// with Unity's numbers, and LinuxPlayer, the platform the stand-in reports).
namespace UnityEngine
{
    public enum KeyCode
    {
        D = 100,
        G = 103,
        I = 105,
        K = 107
    }

    public enum PlayMode
    {
        StopAll = 4
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }
}
