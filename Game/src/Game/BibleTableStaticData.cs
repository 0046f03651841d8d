/*
 * Loads table rows into a static map keyed by ContentID. InitStaticData hands the text to
 * DataTable, builds one object per row and adds each one. Later calls return early once the map
 * holds any entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class BibleTableStaticData
    {
        public int ContentID;
        public int Type;
        public int Volume;
        public int VolumeNameID;
        public int Chapter;
    
        #region Static Table Control
        public static Dictionary<int, BibleTableStaticData> s_BibleTableMap = new Dictionary<int, BibleTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            // A table with no rows leaves the map empty, so a later call parses the text again.
            if (s_BibleTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<BibleTableStaticData>();
    
            foreach (var _o in _data)
                s_BibleTableMap.Add(_o.ContentID, _o);
        }
        #endregion
    }
}
