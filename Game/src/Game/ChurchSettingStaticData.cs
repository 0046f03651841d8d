/*
 * Parses church-setting rows into a static map keyed by MemberType, once per process. Parameter01
 * through Parameter10 and the other columns are stored as read and are not interpreted here.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class ChurchSettingStaticData
    {
        public int MemberType;
        public int ChurchLV;
        public int MaxCount;
        public int NeedSpiritAmount;
        /// <summary>
        /// Unlike the int name IDs in the other tables, TypeNameID is a string, and it starts empty
        /// rather than null.
        /// </summary>
        public string TypeNameID = string.Empty;
        public int Parameter01;
        public int Parameter02;
        public int Parameter03;
        public int Parameter04;
        public int Parameter05;
        public int Parameter06;
        public int Parameter07;
        public int Parameter08;
        public int Parameter09;
        public int Parameter10;
        public int VersionID;
    
        #region Static Table Control
        public static Dictionary<int, ChurchSettingStaticData> s_ChurchSettingMap = new Dictionary<int, ChurchSettingStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_ChurchSettingMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<ChurchSettingStaticData>();
    
            // ChurchLV is not part of the key, so each MemberType can have only one row. A second
            // row with the same MemberType but another ChurchLV throws on Add.
            foreach (var _o in _data)
                s_ChurchSettingMap.Add(_o.MemberType, _o);
        }
        #endregion
    }
}
