using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// PoolManager is the top-level class that manages all object Pools.
    /// 
    /// Access object pool from anywhere with just one line of code and no instance required...
    ///      PoolManager.Pools[ "name" ]
    ///  
    /// Then use all of the functions of the SpawnPool class:
    ///      PoolManager.Pools["audio"].Spawn( aShot, shotLocation );
    /// </summary>
    public static class PoolManager
    {
        /// <summary>
        /// This is the single global registry. Each pool class adds its named pool here through
        /// Create.
        /// </summary>
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>
    /// More methods for the PoolManager class.
    /// </summary>
    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        /// <summary>
        /// This is false whenever any parent is inactive, even if obj itself is active.
        /// </summary>
        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
