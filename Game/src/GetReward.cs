/*
 * Grants a random reward while the player has reward uses left. It picks 1 to 3 item kinds from
 * the full item table and adds 1 to 3 of each to the player's items. It then flies their icons
 * from inPos to "HeadIcon" through a new GetEffectControl, spends one use, refreshes the
 * "GetItemCount" label and plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;

public class GetReward : MonoBehaviour 
{
    List<ItemTableStaticData> AllItem = new List<ItemTableStaticData>();
    void Start()
    {
        AddAllItem();
    }

    /// <summary>
    /// Called from Start, so GetRewardItem relies on Start having run before it is used.
    /// </summary>
    void AddAllItem()
    {
        foreach (int key in ItemTableStaticData.s_ItemTableMap.Keys)
        {
            AllItem.Add(ItemTableStaticData.s_ItemTableMap[key]);
        }
    }

    public void GetRewardItem(Vector3 inPos)
    {
        if (PlayerData.s_PlayerData.GetrewardCount > 0)
        {
            List<string> mTmpList = new List<string>();
            // Random.Range with int bounds excludes the maximum, so this gives 1 to 3 kinds, and
            // the quantity below gives 1 to 3 of each.
            int mGetKindCount = Random.Range(1, 4);
            int[] mAllRandomElement = UtilsScript.Array_RandomNoRepeatElement(AllItem.Count, mGetKindCount);
            for (int i = 0; i < mAllRandomElement.Length; i++)
            {
                // The icon list uses IconID for textures, while the inventory is changed by
                // ItemID.
                mTmpList.Add(AllItem[mAllRandomElement[i]].IconID.ToString());
                int mAdditemCount = Random.Range(1, 4);
                PlayerData.s_PlayerData.AddItem(AllItem[mAllRandomElement[i]].ItemID.ToString(), mAdditemCount); // 增減道具
            }

            GameObject mTmpObject = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
            GetEffectControl mNewGetEffectControl = mTmpObject.GetComponent<GetEffectControl>();

            GameObject mEndPosObj = GameObject.Find("HeadIcon").gameObject;
            mNewGetEffectControl.OnSetInital(
                mTmpList, inPos,  mEndPosObj, true);
            // The counter drops only after the effect is set up, and the label then shows the new
            // value.
            PlayerData.s_PlayerData.GetrewardCount--;
            string mGetRewardCount = PlayerData.s_PlayerData.GetrewardCount.ToString();
            GameObject.Find("GetItemCount").GetComponent<UILabel>().text = mGetRewardCount;
            SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);
        }
    }
}
