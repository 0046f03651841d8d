/*
 * Maps each scene name string to an int Value, filled once from table text. Unlike the other
 * tables, it keeps only that value, not the row object.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class LoadSenceTableStaticData
    {
        public string SenceName = string.Empty;
        public int    Value = 999;
    
        #region Static Table Control
        public static Dictionary<string, int> s_LoadSenceTableMap = new Dictionary<string, int>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_LoadSenceTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<LoadSenceTableStaticData>();
    
            // Names are compared exactly, including case, and a repeated SenceName throws on Add.
            foreach (var _o in _data)
                s_LoadSenceTableMap.Add(_o.SenceName, _o.Value);
        }
        #endregion
    }
}
