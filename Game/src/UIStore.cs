/*
 * Runs the store panel. Each category button hides the menu, spawns the UIContent prefab as a
 * child, and sets TypeItem to a store type. It then rebuilds the shared static StoreItem list from
 * the StoreTableStaticData rows of that StoreType and publishes the count to DietScroller.total.
 * The return button destroys the spawned content and shows the menu again; the close button clears
 * the list and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UIStore : MonoBehaviour
{
	// 選單按鈕
	public GameObject UIMenu;

	// 要顯示的畫面
	public GameObject UIContent;

	// 返回按鈕
	public GameObject BtnReturn;

	// 決定中間物品
	public int TypeItem;

	// 裝商品的容器
	public static List<StoreTableStaticData> StoreItem = new List<StoreTableStaticData>();

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		Utility.initAllButton(UIButtonClick);
		BtnReturn.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
	}

	// 載入資料做篩選，然後加進List裡
	void AddStoreItem()
	{
		// Rows are appended in the dictionary's enumeration order; the list is cleared by the
		// category branches, not here.
		foreach (int TableID in StoreTableStaticData.s_StoreTableMap.Keys)
		{
			if(StoreTableStaticData.s_StoreTableMap[TableID].StoreType == TypeItem)
			{
				StoreItem.Add(StoreTableStaticData.s_StoreTableMap[TableID]);
			}
		}
	}

	// 按鈕事件
	public void UIButtonClick(GameObject Button)
	{
		// Return and close exit early, so the list refill below runs only for other names.
		if(Button.name == "BtnReturn")
		{
			UIMenu.SetActive(true);
			Destroy(GameObject.Find("UIContent(Clone)"));
			BtnReturn.SetActive(false);
			return;
		}
		if(Button.name == "BtnCloseUI")
		{
			StoreItem.Clear();
			Destroy(this.gameObject);
			return;
		}
		if(Button.name == "BtnGoldLeaf")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 1;
		}
		if(Button.name == "BtnSpecialMaterial")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 2;
		}
		if(Button.name == "BtnTreasureToken")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 3;
		}
		// Decoration, ThemePackage and LimitedTimeSpecial all set type 0 and so list the same
		// rows.
		if(Button.name == "BtnDecoration")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 0;
		Debug.Log("0");
		}
		if(Button.name == "BtnTool")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 4;
		}
		if(Button.name == "BtnEquipment")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 5;
		}
		if(Button.name == "BtnThemePackage")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 0;
		Debug.Log("0");
		}
		if(Button.name == "BtnLimitedTimeSpecial")
		{
			UIMenu.SetActive(false);
			BtnReturn.SetActive(true);
			StoreItem.Clear();
			NGUITools.AddChild(this.gameObject, UIContent);
			TypeItem = 0;
		Debug.Log("0");
		}

		// A name matching no branch also reaches here and appends rows for the current TypeItem
		// without clearing.
		AddStoreItem();
	
		// 滾動一開始的數量
		DietScroller.total = StoreItem.Count;
	}

}
