/*
 * Drives one treasury row. The add, reduce and max buttons move a quantity shown in m_ItemNum
 * between 0 and a limit, and BtnDedicate gives that quantity away. Giving subtracts it from
 * PlayerData's item count, removes the item and its row when the count reaches zero, and regroups
 * the panel. It then credits SpiritAmount times the quantity to Spirit and TotalSpirit with a
 * reward effect. A nonzero reward, or no matching item, then plays a sound, spawns an effect under
 * OpenTreasuryUI and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UITreasuryItem : MonoBehaviour 
{
	// 取得UITreasuryGetItem Script
	public UITreasuryGetItem m_UITreasuryGetItem;

	// 道具數量
	public UILabel m_ItemNum;

	public int m_ItemCount;
	
	// 庫存道具數量
	public UILabel m_ItemValue;

	public int m_ItemValueInt;

	// 道具獎勵
	public int GetSpirit;
	
	// List的方式裝血量
	public List<string> SpiritList = new List<string>();

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	// 按捐獻之後，減掉現有庫存，且按捐獻數量過多，會按不到數字狂往0下降，將物品贈送掉才判斷數量。
	public void BtnDedicate(string DedicateName,Vector3 inPos)
	{
		// 取得道具庫存數
		m_ItemValueInt = PlayerData.s_PlayerData.ItemList[DedicateName];

		// 透過Key來看這個值是否能捐獻
		for (int i = 0;i < m_UITreasuryGetItem.AllItem.Count; i++)
		{
			if (DedicateName == m_UITreasuryGetItem.AllItem[i].ItemID.ToString())
			{
				// The quantity comes from the label: stock 5 with quantity 2 leaves 3.
				m_ItemValueInt -= int.Parse(m_ItemNum.text);
				m_ItemValue.text = m_ItemValueInt.ToString();
				
				ReduceIteminDate(DedicateName);
				// Runs after m_ItemValueInt is reduced, since DestoryItem decides removal from
				// that value.
				DestoryItem(DedicateName);
				
				m_UITreasuryGetItem.InitItemtoType();

				// 道具獎勵的計算
				GetSpirit = (int)m_UITreasuryGetItem.AllItem[i].SpiritAmount * int.Parse(m_ItemNum.text);


				// 如果捐獻的是0的話
				string sSpirit = GetSpirit.ToString();
				
				// The cast applies to SpiritAmount before multiplying: 2.5 with quantity 3 gives 2
				// × 3 = 6. A zero reward returns here, skipping the sound, effect and panel
				// destroy below.
				if (sSpirit == "0")
				{
					return;
				}
				else
				{
					// 將取得的數字處理後放入容器中，因為副程式吃的是List陣列
					foreach (char c in sSpirit)
					{
						// Digits are passed one per entry, so 120 becomes "1", "2", "0".
						SpiritList.Add(c.ToString());
					}
					
					// 創造取得道具獎勵的介面
					GameObject EffectObj = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
					GetEffectControl m_GetEffectControl = EffectObj.GetComponent<GetEffectControl>();
					GameObject HeadIcon = GameObject.Find("HeadIcon").gameObject;
					m_GetEffectControl.OnSetInital(SpiritList,inPos,HeadIcon,false);
					
					// 清空容器
					m_GetEffectControl.m_ItemIconList.Clear();
					
					// 玩家備份
					PlayerData.s_PlayerData.Spirit += GetSpirit;
					PlayerData.s_PlayerData.TotalSpirit += GetSpirit;
					RoleHeadControl sRoleHeadControl = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
					sRoleHeadControl.InitSpiritBar();
				}
			}
		}
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);
		m_ItemNum.text = "0";

		GameObject sEffect = (GameObject)Instantiate(Resources.Load("prefab/Treasury/Jalmenex_10"));
		sEffect.transform.parent = GameObject.Find("OpenTreasuryUI").transform;
		sEffect.transform.localPosition = new Vector3(0,0,1.2f);
		Destroy(m_UITreasuryGetItem.gameObject);
	}
	
	// 減少道具庫存數量
	public void ReduceIteminDate(string DedicateName)
	{
		Dictionary<string,int> sItemList = PlayerData.s_PlayerData.ItemList;
		
		if (sItemList.ContainsKey(DedicateName))
		{
			// An absent key leaves the counts untouched.
			sItemList[DedicateName] -= int.Parse(m_ItemNum.text);
			Debug.Log("OK");
		}
		
		PlayerData.s_PlayerData.ItemList = sItemList;
	}
	
	// 將道具歸零後砍掉欄位
	public void DestoryItem(string DedicateName)
	{
		// At zero or below, the entry leaves PlayerData and this row is destroyed.
		if (m_ItemValueInt <= 0)
		{
			Dictionary<string,int> sItemList = PlayerData.s_PlayerData.ItemList;
			sItemList.Remove(DedicateName);
			PlayerData.s_PlayerData.ItemList = sItemList;
			Destroy(this.gameObject);
		}

		m_UITreasuryGetItem.Grid.repositionNow = true;
	}
	
	// 增加數字
	public void BtnAddItem(string MaxCount)
	{
		m_ItemCount = int.Parse(m_ItemNum.text);
		
		// MaxCount arrives as text and is parsed on each press.
		if(m_ItemCount >= int.Parse(MaxCount))
		{
			return;
		}
		
		m_ItemCount++;
		m_ItemNum.text = m_ItemCount.ToString();
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClick);
	}
	
	// 減少數字
	public void BtnReduceItem()
	{
		m_ItemCount = int.Parse (m_ItemNum.text);
		
		if(m_ItemCount <= 0)
		{
			return;
		}
		
		m_ItemCount--;
		m_ItemNum.text = m_ItemCount.ToString();
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClick);
	}
	
	// 道具數量填滿
	public void BtnMaxItem(string DedicateName)
	{
		// Sets the quantity to the whole stock; DedicateName must be a key in the item list.
		m_ItemValueInt = PlayerData.s_PlayerData.ItemList[DedicateName];
		m_ItemNum.text = m_ItemValueInt.ToString();
		
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClick);
	}
}
