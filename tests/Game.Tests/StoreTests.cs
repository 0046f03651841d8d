using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// The cells the list shows, in order: name label, price label, discount badge shown.
	static List<string> Cells()
	{
		List<string> cells = new List<string>();
		GameObject grid = GameObject.Find("UIContent(Clone)/Grid");
		for (int i = 0; grid != null && i < grid.transform.childCount; i++)
		{
			Transform cell = grid.transform.GetChild(i);
			cells.Add(cell.name + " " + cell.FindChild("Label_GoldLeafCup").GetComponent<UILabel>().text + " " + cell.FindChild("Label_Price").GetComponent<UILabel>().text
				+ (cell.FindChild("Icon_Discount").gameObject.activeSelf ? " sale" : ""));
		}
		cells.Sort();
		return cells;
	}

	static void Open(string category)
	{
		Church.Tap(category);
		EngineHost.Step(2);
	}

	[Fact]
	public void EachCategoryListsItsItemsFromTheStoreTable()
	{
		// The store's scene reads the tables from the StaticData bundle that the boot downloads.
		TestWorld.Fresh();
		Scenes.Register();
		DownloadManager.Instance.StartDownload("StaticData.assetBundle");
		EngineHost.StepUntil(() => DownloadManager.Instance.GetWWW("StaticData.assetBundle") != null, 100);
		EngineHost.LoadScene("Store");
		EngineHost.Step();
		UIStore store = Church.Get<UIStore>("UIStore");
		Assert.False(store.BtnReturn.activeSelf);

		Open("BtnGoldLeaf");
		Assert.False(store.UIMenu.activeSelf);
		Assert.True(store.BtnReturn.activeSelf);
		Assert.Equal(new[] { "item_2001 Gold Leaf Cup 300", "item_2002 Gold Leaf Candlestick 500 sale", "item_2003 Gold Leaf Lamp 800" }, Cells());

		// A cell's count picker: plus, plus, minus.
		Transform cell = GameObject.Find("item_2002").transform;
		UICamera.Notify(cell.FindChild("BtnAdd").gameObject, "OnClick", null);
		UICamera.Notify(cell.FindChild("BtnAdd").gameObject, "OnClick", null);
		UICamera.Notify(cell.FindChild("BtnReduce").gameObject, "OnClick", null);
		Assert.Equal("1", cell.FindChild("Num").GetComponent<UILabel>().text);

		Open("BtnReturn");
		Assert.True(store.UIMenu.activeSelf);
		Assert.False(store.BtnReturn.activeSelf);
		Assert.Empty(Cells());

		Open("BtnTreasureToken");
		Assert.Equal(new[] { "item_2007 Silver Token 0.99", "item_2008 Gold Token 2.99", "item_2009 Laurel Crown 0" }, Cells());
		Open("BtnReturn");
		Open("BtnEquipment");
		Assert.Equal(new[] { "item_2013 Choir Robe 1000", "item_2014 Pastor Stole 1500 sale", "item_2015 Wooden Cross 2000" }, Cells());

		// A category with no items in the table lists none, not the last one's.
		Open("BtnReturn");
		Open("BtnDecoration");
		Assert.Empty(Cells());

		Open("BtnCloseUI");
		Assert.Null(GameObject.Find("UIStore"));
		Assert.Empty(UIStore.StoreItem);
	}
}
