/*
 * Spawns pooled prefab copies by name: the first request loads Resources/Model/<name>, registers
 * it with PoolGameObject and caches it, and later requests only spawn.
 */
using UnityEngine;
using GamePoolManager;
using System.Collections.Generic;

public class GameObjectManage : MonoBehaviour
{
    /// <summary>
    /// Cached prefabs by model name; an entry means its prefab pool already exists.
    /// </summary>
    Dictionary<string, GameObject> GameObjectMap = new Dictionary<string, GameObject>();

    PoolGameObject m_PoolGameObject = new PoolGameObject();

    public void OnGameObject(string inModelName,Vector3 inPos)
    {
        // Only a null or empty name or a single space is rejected; other blank names reach
        // Resources.Load.
        if (string.IsNullOrEmpty(inModelName) || inModelName == " ")
        {
            return;
        }
               

        GameObject theGameObjectSource = null;
        // 先从池子找 对应的对象
        if (!GameObjectMap.TryGetValue(inModelName, out theGameObjectSource))
        {
            GameObject prefab = Resources.Load("Model/"+inModelName) as GameObject;
            // Failed loads are logged and not cached, so later calls retry them.
            if (prefab == null)
            {
                Debug.LogError(" Error : theGameObjectSource is Null !!!!!!! Name :" + inModelName);
                return;
            }

            
            // 再从资源找
            theGameObjectSource = prefab;

            if (theGameObjectSource == null)
            {
                Debug.LogError(" Error : theGameObjectPrefab is Null !!!!!!! Name :" + inModelName);
                return;
            }
            // 初始设置对象到池子
            m_PoolGameObject.OnCreatePrefabPool(theGameObjectSource);

            GameObjectMap.Add(inModelName, theGameObjectSource);
        }

          m_PoolGameObject.OnSpawn(theGameObjectSource, inPos);
    
    }

    public void OnCloseGamObject()
    {
        // Despawns all active instances; cached prefabs and their pools stay for reuse.
        m_PoolGameObject.Despawner();
    }

}
