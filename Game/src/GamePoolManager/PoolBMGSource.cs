using UnityEngine;
using PathologicalGames;

namespace GamePoolManager
{
    public class PoolBMGSource : MonoBehaviour
    {
        /// <summary>
        /// An active object named HttpScript must exist, or Find returns null and this throws.
        /// </summary>
        public void Inital(string inName = "BMGSourcePool")
        {
            pool = PoolManager.Pools.Create(inName);
            pool.group.parent = GameObject.Find("HttpScript").transform;
            pool.group.localPosition = Vector3.zero;
            pool.group.localRotation = Quaternion.identity;

        }

        public void OnCreatePrefabPool(AudioSource inPrefab)
        {
            if (pool == null)
            {
                Inital("BMGSourcePool");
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
        /// Everything is despawned before spawning, so at most one track plays at a time. With
        /// limitAmount 1, the freed instance can be reused.
        /// </summary>
        public void OnSpawn(AudioSource inPrefab)
        {
            Despawner();

            var theAudioSource = pool.Spawn(inPrefab);

            // A failed spawn is skipped. Otherwise the track is placed at the group's origin.
            if (theAudioSource)
            {
                theAudioSource.transform.localPosition = Vector3.zero;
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
        /// These defaults allow one live track per prefab. Idle ones above 1 are culled, one per
        /// pass, at most once a second.
        /// </summary>
        public bool m_limitInstances = true;
        public int m_limitAmount = 1;
        public int m_preloadAmount;
        public bool m_limitFIFO = false;
        public bool m_cullDespawned = true;
        public int m_cullAbove = 1;
        public int m_cullDelay = 1;
        public int m_cullMaxPerPass = 1;

        private PathologicalGames.SpawnPool pool;
    }

}
