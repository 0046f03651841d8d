/*
 * Fills a static map keyed by ChangeCount from table text, once. A lookup by a given ChangeCount
 * returns that row's PriceType and Price.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class ChangeModelTableStaticData
    {
        public int ChangeCount;
        public int PriceType;
        public int Price;
    
        #region Static Table Control
        public static Dictionary<int, ChangeModelTableStaticData> s_ChangeModelTableMap = new Dictionary<int, ChangeModelTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_ChangeModelTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<ChangeModelTableStaticData>();
    
            // Dictionary.Add throws ArgumentException when two rows share a ChangeCount; this ends
            // the load and keeps the rows added before it.
            foreach (var _o in _data)
                s_ChangeModelTableMap.Add(_o.ChangeCount, _o);
        }
        #endregion
    }
}
