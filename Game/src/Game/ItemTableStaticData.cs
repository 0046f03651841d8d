/*
 * Loads item rows into a static map keyed by ItemID, once. SpiritAmount is the only float column;
 * the rest are ints.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class ItemTableStaticData
    {
        public int ItemID;
        public int NameID;
        public int IconID;
        public int ItemType;
        public int ToolType;
        public int EquipLocation;
		public float SpiritAmount;
        public int BadgesLevel;
        public int VersionID;
    
        #region Static Table Control
        public static Dictionary<int, ItemTableStaticData> s_ItemTableMap = new Dictionary<int, ItemTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            // The guard only checks whether the map has entries. If an earlier call met no rows,
            // the map is still empty and a later call loads again.
            if (s_ItemTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<ItemTableStaticData>();
    
            foreach (var _o in _data)
                s_ItemTableMap.Add(_o.ItemID, _o);
        }
        #endregion
    }
}
