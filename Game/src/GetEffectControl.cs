/*
 * Spawns and tracks pickup animations under this object's "PointParent" child. OnSetInital stores
 * the icon names, start position and target object, then picks a mode. In item mode it creates one
 * GetItemEffect per name, each with its own random offset. Otherwise it creates one
 * DedicateItemEffect holding a DedicateItem child per name, with one shared offset. Timing,
 * positions, the target and a back-reference to this control are copied onto each effect.
 * GetItemEffect reports its destruction through OnCheckClear, OnCheckClearD does the same for
 * dedicate effects, and when the matching list empties this control destroys its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GetEffectControl : MonoBehaviour 
{
    #region 增加取得道具移動網址
    /// <summary>
    /// Child transform named "PointParent"; every spawned effect is parented under it.
    /// </summary>
    Transform m_parent;
    GameObject m_ItemEffectObject;

    /// <summary>
    /// Target object handed to each effect; GetItemEffect replays its TweenScale when its icon
    /// starts shrinking.
    /// </summary>
    GameObject m_EndObj; // 暫存
    public GameObject m_DedicateItemEffectObject; // 暫存
    public GameObject m_DedicateItemObject; // 暫存

    /// <summary>
    /// One entry yields one GetItemEffect, or one DedicateItem child in dedicate mode.
    /// </summary>
    public List<string> m_ItemIconList = new List<string>();
    List<GetItemEffect> m_ItemObjList = new List<GetItemEffect>();
    public List<DedicateItemEffect> m_DedicateItemObjList = new List<DedicateItemEffect>();

    public Vector3 m_indexPos = Vector3.zero;
    public Vector3 m_EndPos = Vector3.zero;
    /// <summary>
    /// Offset range for the two-argument overload: x..y is horizontal and z..w is vertical. Left at
    /// zero, it gives no offset.
    /// </summary>
    public Vector4 m_PosXYRange = Vector4.zero;

    /// <summary>
    /// Stage durations in seconds. They are copied onto each effect at spawn time, so changing them
    /// later does not affect running effects.
    /// </summary>
    public float m_StartWaitTiem = 2;
    public float m_MoveWaitTiem = 2;
    public float m_EndWaitTiem = 2;

    public void OnSetInital(List<string> inGetItem, Vector3 inPos, GameObject inEndPosObj , bool isItem)
    {
        OnSetInital(inGetItem, inPos, inEndPosObj, isItem, m_PosXYRange);
    }

    public void OnSetInital(List<string> inGetItem, Vector3 inPos, GameObject inEndPosObj , bool isItem, Vector4 inRange)
    {
        m_ItemIconList = inGetItem;
        m_indexPos = inPos;
        // The end position is sampled once here. If the target moves later, effects still fly to
        // this spot.
        m_EndPos = inEndPosObj.transform.position;
        m_EndObj = inEndPosObj;
        if (isItem)
        {
            GetItemEffect(inRange);
        }
        else
        {
            DedicateItemEffect(inRange);
        }
    }


    public void GetItemEffect(Vector4 inRange)
    {
        m_parent = gameObject.transform.FindChild("PointParent");
        m_ItemEffectObject = Resources.Load("UIPrefab/GetItemEffect/GetItemEffect") as GameObject;

        // If the child or prefab is missing, nothing spawns, so no effect from this call will
        // report back and the control stays alive.
        if (m_parent && m_ItemEffectObject) 
        {
            foreach (string item in m_ItemIconList)
            {
                GetItemEffect mBaseItem = NGUITools.AddChild(m_parent.gameObject, m_ItemEffectObject.gameObject).GetComponent<GetItemEffect>();
                mBaseItem.name = item;
                mBaseItem.m_TextureName = item;
                mBaseItem.m_indexPos = this.m_indexPos;
                mBaseItem.m_EndPos = this.m_EndPos;
                // Each icon draws its own offset. For example, inRange (-100,100,50,150) puts the
                // first waypoint between -100 and 100 on x and between 50 and 150 on y, relative
                // to m_indexPos.
                mBaseItem.m_RandomPos = new Vector2(Random.Range(inRange.x, inRange.y), Random.Range(inRange.z, inRange.w));
                mBaseItem.m_thisParent = this;
                mBaseItem.m_StartWaitTiem = this.m_StartWaitTiem;
                mBaseItem.m_MoveWaitTiem = this.m_MoveWaitTiem;
                mBaseItem.m_EndWaitTiem = this.m_EndWaitTiem;
                mBaseItem.m_EndObj = this.m_EndObj;
                m_ItemObjList.Add(mBaseItem);
            }
        }
        else
        {
            Debug.LogError("m_parent && m_ItemEffectObject == null");
        }
    }

    public void DedicateItemEffect(Vector4 inRange)
    {

        m_parent = gameObject.transform.FindChild("PointParent");
        m_DedicateItemEffectObject = Resources.Load("UIPrefab/GetItemEffect/DedicateItemEffect") as GameObject;
        m_DedicateItemObject = Resources.Load("UIPrefab/GetItemEffect/DedicateItem") as GameObject;

        if (m_parent && m_DedicateItemEffectObject && m_DedicateItemObject)
        {
            // Only one effect is created here, and the sprites become its children, so they all
            // share one offset and one entry in m_DedicateItemObjList.
            DedicateItemEffect mBaseDedicateItemEffect = NGUITools.AddChild(m_parent.gameObject, m_DedicateItemEffectObject.gameObject).GetComponent<DedicateItemEffect>();
            foreach (string item in m_ItemIconList)
            {
                DedicateItem mBaseDedicateItem = NGUITools.AddChild(mBaseDedicateItemEffect.gameObject, m_DedicateItemObject.gameObject).GetComponent<DedicateItem>();
                mBaseDedicateItem.name = item;
                mBaseDedicateItem.m_spriteName = item;
            }
            mBaseDedicateItemEffect.m_indexPos = this.m_indexPos;
            mBaseDedicateItemEffect.m_EndPos = this.m_EndPos;
            mBaseDedicateItemEffect.m_RandomPos = new Vector2(Random.Range(inRange.x, inRange.y), Random.Range(inRange.z, inRange.w));
            mBaseDedicateItemEffect.m_thisParent = this;
            mBaseDedicateItemEffect.m_StartWaitTiem = this.m_StartWaitTiem;
            mBaseDedicateItemEffect.m_MoveWaitTiem = this.m_MoveWaitTiem;
            mBaseDedicateItemEffect.m_EndWaitTiem  = this.m_EndWaitTiem;
            mBaseDedicateItemEffect.m_EndObj = this.m_EndObj;
            m_DedicateItemObjList.Add(mBaseDedicateItemEffect);
        }
        else
        {
            Debug.LogError("m_parent && m_ItemEffectObject == null");
        }
    }

    public void OnCheckClear(GetItemEffect inObj)
    {
        // OnDestroy nulls this list, so an effect whose own OnDestroy runs after that returns here
        // without touching it.
        if (m_ItemObjList == null)
         return;

        if (m_ItemObjList.Contains(inObj))
        {
            m_ItemObjList.Remove(inObj);
        }

        // Once the last tracked effect is gone, the whole control removes itself.
        if (m_ItemObjList.Count == 0)
        {
            DestroySelf();
        }
    }

    public void OnCheckClearD(DedicateItemEffect inObj)
    {
        if (m_DedicateItemObjList.Contains(inObj))
        {
            m_DedicateItemObjList.Remove(inObj);
        }

        if (m_DedicateItemObjList.Count == 0)
        {
            DestroySelf();
        }
    }

    private void DestroySelf()
    {
        GameObject.Destroy(gameObject);
    }

    void OnDestroy()
    {
        m_ItemObjList.Clear();
        m_ItemIconList.Clear();
        m_DedicateItemObjList.Clear();
        m_DedicateItemObjList = null;
        m_DedicateItemEffectObject = null;
        m_ItemIconList = null;
        m_ItemObjList = null;
        m_ItemEffectObject = null;
    }
    #endregion
}
