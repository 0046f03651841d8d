/*
 * Grants the tutorial reward once, when it is claimed while IsGiveTeachingReward is 1. It sets the
 * flag to 2, adds spirit and random items, plays two effects from the button to HeadIcon and a
 * sound, and destroys the reward icon.
 */
using UnityEngine;
using Game;
using System.Collections.Generic;

public class TeachingReward : MonoBehaviour {

    /// <summary>
    /// 獲得新手教學的獎品，10個道具+1000精神力
    /// </summary>
    public GameObject   m_GetButton;

    int               GetSpirit;
    /// <summary>
    /// Filled on each AddAllItem call; the flag check lets that happen only once.
    /// </summary>
    List<ItemTableStaticData> AllItem = new List<ItemTableStaticData>();
    List<string> GetItem = new List<string>();
    List<string> SpiritList = new List<string>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TeachingGetRewardEnd()
    {
        if (PlayerData.s_PlayerData.IsGiveTeachingReward == 1)
        {
            // Setting the flag before granting means a second call does nothing.
            PlayerData.s_PlayerData.IsGiveTeachingReward = 2;
            AddAllItem(m_GetButton.transform.position);
            Destroy(gameObject);
        }
    }

    void AddAllItem(Vector3 inPos)
    {
        GetSpirit = 1000;
        //----------------------------------------精神力
        string spiritstep = GetSpirit.ToString();
        foreach (char c in spiritstep)
        {
            SpiritList.Add(c.ToString());
        }
        GameObject tmp_SpiritObj = NGUITools.AddChild(GameObject.Find("AnchorCenter"), (GameObject)Resources.Load("UIPrefab/GetItemEffect/GetEffectControl"));

        GetEffectControl tmp_SpiritEffectControl = tmp_SpiritObj.GetComponent<GetEffectControl>();

        GameObject               SpiritEndObj = GameObject.Find("HeadIcon").gameObject;
        tmp_SpiritEffectControl.OnSetInital(SpiritList, inPos, SpiritEndObj,false);
        tmp_SpiritEffectControl.m_ItemIconList.Clear();
        //----------------------------------------加精神力
        PlayerData.s_PlayerData.Spirit += GetSpirit;
        // Current and total spirit grow by the same amount, and then the head bar is redrawn; a
        // RoleHeadControl must exist in the scene.
        PlayerData.s_PlayerData.TotalSpirit += GetSpirit;
        RoleHeadControl mRoleHeadControl = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
        mRoleHeadControl.InitSpiritBar();

        foreach (int key in ItemTableStaticData.s_ItemTableMap.Keys)
        {
            AllItem.Add(ItemTableStaticData.s_ItemTableMap[key]);
        }
        int tmp_AddCount = 10;
        // Requests ten random indexes into AllItem. Each chosen ID is added with a count of 1,
        // since Random.Range(1, 1) returns 1.
        int[] tmp_RandomIndexes = UtilsScript.Array_RandomNoRepeatElement(AllItem.Count, tmp_AddCount);

        for (int i = 0; i < tmp_RandomIndexes.Length; i++)
        {
            GetItem.Add(AllItem[tmp_RandomIndexes[i]].ItemID.ToString());
            int itemcount = UnityEngine.Random.Range(1, 1);
            PlayerData.s_PlayerData.AddItem(AllItem[tmp_RandomIndexes[i]].ItemID.ToString(), itemcount);
        }

        GameObject tmp_ItemObj = NGUITools.AddChild(GameObject.Find("AnchorCenter"), (GameObject)Resources.Load("UIPrefab/GetItemEffect/GetEffectControl"));

        GetEffectControl tmp_EffectControl = tmp_ItemObj.GetComponent<GetEffectControl>();

        GameObject EndObj = GameObject.Find("HeadIcon").gameObject;
        tmp_EffectControl.OnSetInital(GetItem, inPos, EndObj,true);

        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);

    }


}
