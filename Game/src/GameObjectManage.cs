using UnityEngine;
using GamePoolManager;
using System.Collections.Generic;

public class GameObjectManage : MonoBehaviour
{
    /// <summary>
    /// Maps each name to its loaded prefab, so each prefab is loaded and pooled only once.
    /// </summary>
    Dictionary<string, GameObject> GameObjectMap = new Dictionary<string, GameObject>();

    PoolGameObject m_PoolGameObject = new PoolGameObject();

    public void OnGameObject(string inSoundName,Vector3 inPos)
    {
        // Null, empty and single-space names are ignored.
        if (string.IsNullOrEmpty(inSoundName) || inSoundName == " ")
        {
            return;
        }
               

        GameObject theGameObjectSource = null;
        // 先从池子找 对应的对象
        if (!GameObjectMap.TryGetValue(inSoundName, out theGameObjectSource))
        {
            // Prefabs are looked up under Model/ in a Resources folder.
            GameObject prefab = Resources.Load("Model/"+inSoundName) as GameObject;
            if (prefab == null)
            {
                Debug.LogError(" Error : theGameObjectSource is Null !!!!!!! Name :" + inSoundName);
                return;
            }

            
            // 再从资源找
            theGameObjectSource = prefab;

            if (theGameObjectSource == null)
            {
                Debug.LogError(" Error : theGameObjectPrefab is Null !!!!!!! Name :" + inSoundName);
                return;
            }
            // 初始设置对象到池子
            m_PoolGameObject.OnCreatePrefabPool(theGameObjectSource);

            // The name is cached only after its pool is registered. A failed load is not cached
            // and is retried on the next call.
            GameObjectMap.Add(inSoundName, theGameObjectSource);
        }

          m_PoolGameObject.OnSpawn(theGameObjectSource, inPos);
    
    }

    public void OnCloseGamObject()
    {
        m_PoolGameObject.Despawner();
    }

}
