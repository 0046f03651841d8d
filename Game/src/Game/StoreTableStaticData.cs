/*
 * Holds one store row per instance and a static map of all rows keyed by ItemID, filled once from
 * table text.
 */
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
	public class StoreTableStaticData
	{
		
		public static Dictionary<int,StoreTableStaticData> s_StoreTableMap = new Dictionary<int, StoreTableStaticData>();
		
		public int ItemID;
		public int NameID;
		public int IconID;
		public int DropID;
		public int StoreType;
		public int BuyPriceType;
		public float BuyPrice;
		public int GiveCount;
		public int IsShowIcon;
		public int VersionID;
		public int NeedItemID; // 購買商品時需求物件，例如求購月桂冠需花費500聖殿金幣
		public int NeedItemcount;
		public int ContentType;
		public int ContentID;

		public static void InitStaticData (string inDataText)
		{
			// A filled map makes later calls no-ops.
			if (s_StoreTableMap.Count > 0)
				return;
			
			DataTable dt = new DataTable (inDataText);
			StoreTableStaticData[] array = dt.CreateDataObjectByTable<StoreTableStaticData> ();
			// Add throws on a repeated ItemID, stopping the fill partway.
			foreach (StoreTableStaticData data in array)
				s_StoreTableMap.Add(data.ItemID,data);
		}
	}
}
