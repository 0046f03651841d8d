/*
 * Builds a static map of drop entries keyed by DropID. Each row's ItemCount and ItemWeight strings
 * are first parsed into two separate int-to-int maps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class DropTableStaticData
    {
        public int DropID;
        public string ItemCount = string.Empty;
        public string ItemWeight = string.Empty;
        /// <summary>
        /// This map is filled from ItemCount and the next one from ItemWeight. They are filled
        /// independently, so nothing here checks that they name the same keys.
        /// </summary>
        public Dictionary<int, int> m_DropItemMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_DropItemWeightMap = new Dictionary<int, int>();
    
        #region Static Table Control
        public static Dictionary<int, DropTableStaticData> s_DropTableMap = new Dictionary<int, DropTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_DropTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<DropTableStaticData>();
    
            foreach (var _o in _data)
            {
                // "3001:2#3002:5" gives m_DropItemMap {3001→2, 3002→5}. A trailing '#' adds an
                // empty entry, and Convert.ToInt32 rejects it.
                var _itemCountStrAry = _o.ItemCount.Split('#');
                for(int i = 0; i< _itemCountStrAry.Length; i++)
                {
                    var _eachItem = _itemCountStrAry[i].Split(':');
                    _o.m_DropItemMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                // Weights are parsed the same way. Text after a second colon is ignored, so
                // "3001:40:9" stores 3001→40.
                var _dropItemWeightStrAry = _o.ItemWeight.Split('#');
                for(int i = 0; i< _dropItemWeightStrAry.Length; i++)
                {
                    var _eachItem = _dropItemWeightStrAry[i].Split(':');
                    _o.m_DropItemWeightMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                // The row is added only after both strings parse, so any parse error leaves that
                // DropID out of the map.
                s_DropTableMap.Add(_o.DropID, _o);                
            }
        }


        #endregion
    }
}
