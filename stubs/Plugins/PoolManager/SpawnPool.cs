// Stands in for PoolManager's SpawnPool, SpawnPoolsDict and PrefabPool (Path-o-logical Games): a working pool that reuses despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict
	{
		private Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		// Makes a new object holding a SpawnPool; its transform is the pool's group.
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
			pools[poolName] = pool;
			return pool;
		}
	}

	public class PrefabPool
	{
		public int preloadAmount;
		public bool limitInstances;
		public int limitAmount = 100;
		public bool limitFIFO;
		// The cull settings are kept; despawned instances are kept too, none is culled.
		public bool cullDespawned;
		public int cullAbove;
		public int cullDelay;
		public int cullMaxPerPass = 1;

		internal Transform prefab;
		internal List<Transform> spawned = new List<Transform>();
		internal List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}
	}

	public sealed class SpawnPool : MonoBehaviour
	{
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		private List<PrefabPool> prefabPools = new List<PrefabPool>();
		// Spawned instances of every prefab, oldest first.
		private List<Transform> spawned = new List<Transform>();

		public Transform group { get; private set; }

		private void Awake()
		{
			group = transform;
		}

		public int Count
		{
			get { return spawned.Count; }
		}

		public Transform this[int index]
		{
			get { return spawned[index]; }
		}

		// A prefab already pooled keeps its first prefab pool.
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (GetPrefabPool(prefabPool.prefab) != null)
				return;

			prefabPools.Add(prefabPool);
			for (int i = 0; i < prefabPool.preloadAmount; i++)
			{
				Transform instance = NewInstance(prefabPool);
				instance.gameObject.SetActive(false);
				prefabPool.despawned.Add(instance);
			}
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		public AudioSource Spawn(AudioSource prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		// The spawned source plays at once.
		public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
		{
			Transform instance = Spawn(prefab.transform, pos, rot);
			if (instance == null)
				return null;

			AudioSource source = instance.GetComponent<AudioSource>();
			source.Play();
			return source;
		}

		// Null when the prefab pool has reached its limit and is not FIFO.
		private Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool prefabPool = GetPrefabPool(prefab);
			if (prefabPool == null)
			{
				prefabPool = new PrefabPool(prefab);
				CreatePrefabPool(prefabPool);
			}

			Transform instance;
			if (prefabPool.despawned.Count > 0)
			{
				instance = prefabPool.despawned[0];
				prefabPool.despawned.RemoveAt(0);
			}
			else if (prefabPool.limitInstances && prefabPool.spawned.Count >= prefabPool.limitAmount)
			{
				if (!prefabPool.limitFIFO || prefabPool.spawned.Count == 0)
					return null;

				// FIFO: the oldest spawned instance is taken back and spawned again.
				instance = prefabPool.spawned[0];
				prefabPool.spawned.RemoveAt(0);
				spawned.Remove(instance);
			}
			else
			{
				instance = NewInstance(prefabPool);
			}

			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
			prefabPool.spawned.Add(instance);
			spawned.Add(instance);
			return instance;
		}

		// Deactivates the instance and keeps it for the next Spawn of its prefab.
		public void Despawn(Transform instance)
		{
			foreach (PrefabPool prefabPool in prefabPools)
			{
				if (prefabPool.spawned.Remove(instance))
				{
					spawned.Remove(instance);
					instance.gameObject.SetActive(false);
					prefabPool.despawned.Add(instance);
					return;
				}
			}
		}

		private PrefabPool GetPrefabPool(Transform prefab)
		{
			foreach (PrefabPool prefabPool in prefabPools)
			{
				if (prefabPool.prefab == prefab)
					return prefabPool;
			}
			return null;
		}

		private Transform NewInstance(PrefabPool prefabPool)
		{
			Transform instance = ((GameObject)Instantiate(prefabPool.prefab.gameObject)).transform;
			instance.parent = group;
			return instance;
		}
	}
}
