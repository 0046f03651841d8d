// Stand-in for the Unity engine: UnityEngine.LayerMask, a bit mask of layers (members the game uses).
namespace UnityEngine
{
    public struct LayerMask
    {
        internal int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }
    }
}
