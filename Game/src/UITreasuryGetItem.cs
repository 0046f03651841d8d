/*
 * Shows the player's stored items in a grid, grouped by item type 1, 2 or 3. Start copies every
 * ItemTableStaticData row into AllItem, finds the grid, groups PlayerData's item list and shows
 * type 1. Each type button destroys the grid rows and rebuilds one UITreasuryItem row per entry.
 * Each row's name, count and icon are filled by matching the entry's key against AllItem. The name
 * and icon lists grow by one per row during a build and are emptied afterward.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UITreasuryGetItem : MonoBehaviour
{
	// 取得UITreasuryControl Script
	public UITreasuryControl m_UITreasuryControl;

	// 取得UITreasuryItem Script
	public UITreasuryItem[] m_UITreasuryItem;

	public UIGrid Grid;

	// 取得出現的物件
	public GameObject TreasuryItem;

	// 裝取到的道具的Key
	private List<string> ItemKey;

	// 裝取到的道具的Value
	private List<int> ItemValue;

	// 裝所有的道具資料庫
	public List<ItemTableStaticData > AllItem = new List<ItemTableStaticData>();

	// 裝道具的容器，分類然後顯示
	private Dictionary<string,int> ItemType1 = new Dictionary<string, int>();
	private Dictionary<string,int> ItemType2 = new Dictionary<string, int>();
	private Dictionary<string,int> ItemType3 = new Dictionary<string, int>();

	// 顯示告訴玩家，抱歉倉庫找不到道具。
	public UILabel m_ItemTip;

	// 滾輪
	public UIScrollBar m_UIScrollBar;
	
	// 裝取到的IconID
	private List<string> ItemIconID = new List<string>();
	// 裝取到的NameID
	private List<int> ItemName = new List<int>();
	bool m_isFirst = true;
	// Use this for initialization
	void Start ()
	{
		AddAllItemStatic();

		// Replaces any inspector value with the object named ItemlLsit found in the scene.
		Grid = GameObject.Find("ItemlLsit").GetComponent<UIGrid>();

		InitItemtoType();

		// 預設先加道具類型一
		AddItemType(ItemType1);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void BtnClose()
	{
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
		Destroy(this.gameObject);
	}

	// 增加道具表的道具
	void AddAllItemStatic()
	{
		foreach (int TableID in ItemTableStaticData.s_ItemTableMap.Keys)
		{
			AllItem.Add(ItemTableStaticData.s_ItemTableMap[TableID]);
		}
	}

	// 初始化道具類型
	public void InitItemtoType()
	{
		ItemType1.Clear();
		ItemType2.Clear();
		ItemType3.Clear();
		
		// 取得玩家物品清單
		foreach(KeyValuePair<string, int > item in PlayerData.s_PlayerData.ItemList)
		{
			// Keys are decimal item ids. Each must exist in s_ItemTableMap, and items of any other
			// ItemType are left out of all three groups.
			int sKey = int.Parse(item.Key);
			
			// 道具類型
			if(ItemTableStaticData.s_ItemTableMap[sKey].ItemType == 1)
			{
				ItemType1.Add(item.Key,item.Value);
			}
			else if(ItemTableStaticData.s_ItemTableMap[sKey].ItemType == 2)
			{
				ItemType2.Add(item.Key,item.Value);
			}
			else if(ItemTableStaticData.s_ItemTableMap[sKey].ItemType == 3)
			{
				ItemType3.Add(item.Key,item.Value);
			}
		}
	}

	// 生成道具和顯示類型
	public void AddItemType(Dictionary<string,int > Type)
	{
		// 保證滾輪位置是置頂
		m_UIScrollBar.value = 0;

		// 倉庫是空的判斷
		if (Type.Count == 0)
		{
			m_ItemTip.gameObject.SetActive(true);
			return;
		}
		else
		{
			m_ItemTip.gameObject.SetActive(false);
			// A fresh array sized to the group, so every slot starts null and Additem fills slot
			// seq.
			m_UITreasuryItem = new UITreasuryItem[Type.Count];

			for (int i = 0; i < Type.Count;i++)
			{
				Additem(i,Type);
			}

			Grid.repositionNow = true;
		}

		// 每次資料清空，不然會不正常顯示
		ItemName.Clear();
		ItemIconID.Clear();
	}

	// 顯示道具類型一
	public void BtnType1()
	{
		DestroyGameObjectChild();
		AddItemType(ItemType1);
	}

	// 顯示道具類型二
	public void BtnType2()
	{
		DestroyGameObjectChild();
		AddItemType(ItemType2);
	}

	// 顯示道具類型三
	public void BtnType3()
	{
		DestroyGameObjectChild();
		AddItemType(ItemType3);
	}
	
	// 按分類死掉現有的、清空陣列
	public void DestroyGameObjectChild()
	{
		// Destroy takes effect at the end of the frame, so childCount stays fixed and i reaches
		// every child.
		for (int i = 0; i < Grid.transform.childCount;i++)
		{
			Destroy(Grid.transform.GetChild(i).gameObject);
		}
		
		m_UITreasuryItem = null;
	}

	// 晚點呼叫創造物件的方法
	public void Additem(int seq,Dictionary<string,int > Type)
	{
		GameObject TreasuryObj = NGUITools.AddChild(Grid.gameObject, TreasuryItem);

		if(m_UITreasuryItem[seq] == null)
		{
			m_UITreasuryItem[seq] = TreasuryObj.GetComponent<UITreasuryItem>();
			m_UITreasuryItem[seq].m_UITreasuryGetItem = this;
		}

		UpdateTreasuryItemContent(TreasuryObj, seq,Type);
	}

	// 更新物件資訊 去檔啟動腳本執行方法
	public void UpdateTreasuryItemContent(GameObject go, int seq,Dictionary<string,int > Type)
	{
		// 取得物件的名稱是Dic的Key，用於查詢名字和道具貼圖id
		go.name = seq.ToString();
		
		// 將Dictionary轉成List，使其可用int查詢
		ItemKey = new List<string>(Type.Keys);
		// Dictionary Keys and Values enumerate in matching order, so ItemKey[seq] and
		// ItemValue[seq] describe the same entry.
		ItemValue = new List<int>(Type.Values);
		
		// 將List裡的資料放入暫存再顯示
		for (int ii = 0;ii < AllItem.Count ;ii++)
		{
			// Each matching AllItem row appends one name and one icon. ItemName[seq] lines up only
			// while each earlier key matched exactly once; for seq 2, the third appended entries
			// are read.
			if(ItemKey[seq] == AllItem[ii].ItemID.ToString())
			{
				ItemName.Add( AllItem[ii].NameID);
				ItemIconID.Add(AllItem[ii].IconID.ToString());
			}
		}

		UILabel NameLabel =	go.transform.FindChild("NameLabel").GetComponent<UILabel>();
		NameLabel.text = Localization.Get(ItemName[seq].ToString());

		UILabel ItemNum = go.transform.FindChild("Value").GetComponent<UILabel>();
		ItemNum.text = ItemValue[seq].ToString();

		UITexture Icon = go.transform.FindChild("ItemICon").GetComponent<UITexture>();
		Icon.name = ItemKey[seq];
		Icon.mainTexture = Resources.Load("Texture/" + ItemIconID[seq].ToString()) as Texture;
	}

	public void setColorWhite(UILabel _Label)
	{
		// Until a non-white label is seen, labels keep their color. The first such label clears
		// m_isFirst, and every later call turns its label white.
		if(!m_isFirst)
		{
			_Label.color = Color.white;

		}
		if(_Label.color != Color.white)
			m_isFirst = false;
	}
	public void setColorLabel(UILabel _Label)
	{
		// Only a white label is recolored, to 255,85,0.
		if(_Label.color == Color.white)
			_Label.color = new Color32(255,85,0,255);
	}
}
