/*
 * Parses quest-setting rows keyed by MemberType. Each row has seven string columns, ChurchLV1 to
 * ChurchLV7, and each is split into its own int-to-int map in order 1 to 7. A row is stored in the
 * static map only after all seven parse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class QuestSettingTableStaticData
    {
        public int MemberType;
        public string ChurchLV1 = string.Empty;
        public string ChurchLV2 = string.Empty;
        public string ChurchLV3 = string.Empty;
        public string ChurchLV4 = string.Empty;
        public string ChurchLV5 = string.Empty;
        public string ChurchLV6 = string.Empty;
        public string ChurchLV7 = string.Empty;

        /// <summary>
        /// There is one map per column: m_ChurchLV1Map comes from ChurchLV1, and so on up to 7.
        /// Only InitStaticData fills them, and the number before each colon is the key.
        /// </summary>
        public Dictionary<int, int> m_ChurchLV1Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV2Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV3Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV4Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV5Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV6Map = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchLV7Map = new Dictionary<int, int>();
    
        #region Static Table Control
        public static Dictionary<int, QuestSettingTableStaticData> s_QuestSettingTableMap = new Dictionary<int, QuestSettingTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_QuestSettingTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<QuestSettingTableStaticData>();
    
            foreach (var _o in _data)
            {
                // "10:1#11:2" gives m_ChurchLV1Map {10→1, 11→2}. Every ChurchLV column must hold
                // at least one pair, because an empty one splits into a single empty entry that
                // Convert.ToInt32 rejects.
                var _ChurchLV1StrAry = _o.ChurchLV1.Split('#');
                for(int i = 0; i< _ChurchLV1StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV1StrAry[i].Split(':');

                    // Convert.ToInt32 accepts surrounding spaces and a sign, so " 10 : -1" parses
                    // as 10→-1. Anything else that is not numeric throws FormatException.
                    _o.m_ChurchLV1Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV2StrAry = _o.ChurchLV2.Split('#');
                for(int i = 0; i< _ChurchLV2StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV2StrAry[i].Split(':');

                    // Parsing is strictly sequential. A failure here leaves m_ChurchLV1Map filled
                    // and the later maps empty, and the row is never added.
                    _o.m_ChurchLV2Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV3StrAry = _o.ChurchLV3.Split('#');
                for(int i = 0; i< _ChurchLV3StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV3StrAry[i].Split(':');
                    
                    // A key repeated in one column, as in "10:1#10:4", makes Add throw. The same
                    // key in two different columns is fine because each column has its own map.
                    _o.m_ChurchLV3Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV4StrAry = _o.ChurchLV4.Split('#');
                for(int i = 0; i< _ChurchLV4StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV4StrAry[i].Split(':');
                    
                    // Each entry needs a colon. "10" alone gives a one-element array, and
                    // _eachItem[1] throws IndexOutOfRangeException.
                    _o.m_ChurchLV4Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV5StrAry = _o.ChurchLV5.Split('#');
                for(int i = 0; i< _ChurchLV5StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV5StrAry[i].Split(':');
                    
                    // Parts after the second colon are ignored, so "10:1:9" yields 10→1.
                    _o.m_ChurchLV5Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV6StrAry = _o.ChurchLV6.Split('#');
                for(int i = 0; i< _ChurchLV6StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV6StrAry[i].Split(':');
                    
                    _o.m_ChurchLV6Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _ChurchLV7StrAry = _o.ChurchLV7.Split('#');
                for(int i = 0; i< _ChurchLV7StrAry.Length; i++)
                {
                    var _eachItem = _ChurchLV7StrAry[i].Split(':');
                    
                    // An exception from any of the seven columns escapes InitStaticData. The rows
                    // added before it are kept, so the Count guard then blocks a retry.
                    _o.m_ChurchLV7Map.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                // Two rows with the same MemberType make Add throw, after this row's seven maps
                // have already been built.
                s_QuestSettingTableMap.Add(_o.MemberType, _o);
            }
        }
        #endregion
    }
}
