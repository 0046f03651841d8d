using UnityEngine;
using PathologicalGames;


namespace GamePoolManager
{
    public class PoolGameObject : MonoBehaviour
    {
        /// <summary>
        /// An active object named HttpScript must exist, or Find returns null and this throws.
        /// </summary>
        public void Inital(string inName = "GameObjectPool")
        {
            pool = PoolManager.Pools.Create(inName);
            pool.group.parent = GameObject.Find("HttpScript").transform;
            pool.group.localPosition = Vector3.zero;
            pool.group.localRotation = Quaternion.identity;

        }

        public void OnCreatePrefabPool(GameObject inPrefab)
        {
            if (pool == null)
            {
                Inital("GameObjectPool");
            }
            PrefabPool prefabPool = new PrefabPool(inPrefab.transform);
            prefabPool.preloadAmount = m_preloadAmount;      // Specify how many instances to prefill the pool with. Defaults to 0.
            prefabPool.limitInstances = m_limitInstances;    // Optional. Set to true to make sure there are only a limited number of Instances. Defaults to false.
            prefabPool.limitAmount = m_limitAmount;             // Optional. Max number of instances before limiting starts. Defaults to 100.
            prefabPool.limitFIFO = m_limitFIFO;               // Optional. Determines if FIFO mode is enabled. Defaults to false.


            prefabPool.cullDespawned = m_cullDespawned;      // Optional. Set to true if you want inactive instances removed by the culling process. Defaults to false.
            prefabPool.cullAbove = m_cullAbove;              // Optional. How many inactive instances must be present before culling is initiated. Defaults to 0.
            prefabPool.cullDelay = m_cullDelay;              // Optional. The minimum time in seconds before culling can be run again. This is a cheap way to throttle repeated calls. Defaults to 0.
            prefabPool.cullMaxPerPass = m_cullMaxPerPass;        // Optional. The maximum number of instances that can be culled in a single call. Defaults to 1.

            // 实例化这个预设
            pool.CreatePrefabPool(prefabPool);
            pool._perPrefabPoolOptions.Add(prefabPool);
        }
        /// <summary>
        /// OnCreatePrefabPool must have run for this prefab first. inPosition is local to the pool
        /// group.
        /// </summary>
        public void OnSpawn(GameObject inPrefab, Vector3 inPosition)
        {

            var theInstance = pool.Spawn(inPrefab.transform);

            if (theInstance)
            {
                theInstance.localPosition = inPosition;
            }
        }

        public void Despawner()
        {
            if (pool == null)
                return;
            // The loop relies on Despawn removing the instance from the spawned list. Otherwise
            // the loop never ends.
            while (pool.Count > 0)
            {
                Transform thing = pool[0];
                pool.Despawn(thing);
            }

        }

        /// <summary>
        /// These defaults allow at most 5 live instances per prefab. Idle ones above 3 are culled,
        /// one per pass, at most every 2 seconds.
        /// </summary>
        public bool m_limitInstances = true;
        public int m_limitAmount = 5;
        public int m_preloadAmount;
        public bool m_limitFIFO = false;
        public bool m_cullDespawned = true;
        public int m_cullAbove = 3;
        public int m_cullDelay = 2;
        public int m_cullMaxPerPass = 1;

        private PathologicalGames.SpawnPool pool;
    }

}
