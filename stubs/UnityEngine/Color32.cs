// Stand-in for the Unity engine: UnityEngine.Color32, an RGBA colour of bytes (members the game uses).
namespace UnityEngine
{
    public struct Color32
    {
        internal byte r;
        internal byte g;
        internal byte b;
        internal byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
