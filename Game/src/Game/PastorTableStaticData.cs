/*
 * Loads pastor rows into a static map keyed by PastorID, once. Spirit and PastorPrice stay raw
 * strings here and are not parsed into maps as in other tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class PastorTableStaticData
    {
        public int PastorID;
        public int NameID;
        public int Type;
        public string IconName = string.Empty;
        public string ModelName = string.Empty;
        public int Sex;
        public string Spirit = string.Empty;
        public string PastorPrice = string.Empty;
        public int TypeNameID;
        public int VersionID;

        #region Static Table Control
        public static Dictionary<int, PastorTableStaticData> s_PastorTableMap = new Dictionary<int, PastorTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_PastorTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<PastorTableStaticData>();
    
            // A duplicate PastorID throws ArgumentException on Add. The earlier rows stay in the
            // map, so later calls return early.
            foreach (var _o in _data)
                s_PastorTableMap.Add(_o.PastorID, _o);
        }
        #endregion
    }
}
