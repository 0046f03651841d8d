using UnityEngine;
using PathologicalGames;

namespace GamePoolManager
{
    public class PoolAudioSource : MonoBehaviour
    {
        /// <summary>
        /// Camera.main must exist or this throws. The pool group sits at the camera's origin, so
        /// spawned sources move with the camera.
        /// </summary>
        public void Inital(string inName = "AudioSourcePool")
        {
            pool = PoolManager.Pools.Create(inName);
            pool.group.parent = Camera.main.transform;
            pool.group.localPosition = Vector3.zero;
            pool.group.localRotation = Quaternion.identity;

        }

        /// <summary>
        /// The pool is created on first use. Each call registers the given prefab with it.
        /// </summary>
        public void OnCreatePrefabPool(AudioSource inPrefab)
        {
            if (pool == null)
            {
                Inital("AudioSourcePool");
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
            // The prefab pool is also recorded in the pool's per-prefab options list.
            pool._perPrefabPoolOptions.Add(prefabPool);
        }
        /// <summary>
        /// OnCreatePrefabPool must have run first, or the pool is null and this throws.
        /// </summary>
        public void OnSpawn(AudioSource inPrefab, Vector3 inPosition, Vector2 inPitchRange)
        {
            // The source spawns at the origin and is then placed by local position, so inPosition
            // is relative to the camera.
            var theAudioSource = pool.Spawn(inPrefab, Vector3.zero, Quaternion.identity);

            if (theAudioSource)
            {
                theAudioSource.transform.localPosition = inPosition;
                // For example, a range of (0.9, 1.1) gives a random pitch within about ten percent
                // of normal.
                theAudioSource.pitch = Random.Range(inPitchRange.x, inPitchRange.y);
            }

        }

        public void Despawner()
        {
            if (pool == null)
                return;
            // The loop relies on Despawn removing the instance from the spawned list. Otherwise
            // Count never drops and the loop never ends.
            while (pool.Count > 0)
            {
                Transform thing = pool[0];
                pool.Despawn(thing);
            }

        }

        /// <summary>
        /// These defaults allow at most 6 live sources per prefab. Idle sources above 3 are culled,
        /// 2 per pass, at most once a second.
        /// </summary>
        public bool m_limitInstances = true;
        public int m_limitAmount = 6;
        public int m_preloadAmount;
        public bool m_limitFIFO = false;
        public bool m_cullDespawned = true;
        public int m_cullAbove = 3;
        public int m_cullDelay = 1;
        public int m_cullMaxPerPass = 2;

        private PathologicalGames.SpawnPool pool;
    }



}
