/*
 * Loads church-level rows into a static map keyed by ChurchLV. Before storing each row, it turns
 * the row's NeedItem text into m_NeedItemMap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class ChurchTableStaticData
    {
        public int ChurchLV;
        public int SpiritAmount;
        public int PastorAmount;
        public int PastorSpiritAmount;
        public string NeedItem = string.Empty;
        public int JobAmount1;
        public int JobAmount2;
        public int JobAmount3;
        public int VersionID;

        /// <summary>
        /// Only InitStaticData fills this map. In each NeedItem pair, the number before the colon
        /// is the key and the number after it is the value.
        /// </summary>
        public Dictionary<int, int> m_NeedItemMap = new Dictionary<int, int>();
    
        #region Static Table Control
        public static Dictionary<int, ChurchTableStaticData> s_ChurchTableMap = new Dictionary<int, ChurchTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_ChurchTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<ChurchTableStaticData>();
    
            foreach (var _o in _data)
            {
                // "101:3#205:1" yields {101→3, 205→1}. An empty NeedItem splits into one empty
                // entry, which Convert.ToInt32 rejects with FormatException, so every row needs at
                // least one pair.
                var _needItemStrAry = _o.NeedItem.Split('#');
                for(int i = 0; i< _needItemStrAry.Length; i++)
                {
                    var _eachItem = _needItemStrAry[i].Split(':');
                    // A key repeated within one NeedItem, or a pair with no colon, throws before
                    // the row reaches s_ChurchTableMap.
                    _o.m_NeedItemMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                s_ChurchTableMap.Add(_o.ChurchLV, _o);
            }
        }
        #endregion
    }
}
