/*
 * Stores experience rows in a static map keyed by Level, filled once from table text. Looking up a
 * level gives its TotalSpiritAmount, TotalValueAmount and BadgesItemID.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class ExperienceTableStaticData
    {
        public int Level;
        public int TotalSpiritAmount;
        public int TotalValueAmount;
        public int BadgesItemID;
        public int VersionID;
    
        #region Static Table Control
        public static Dictionary<int, ExperienceTableStaticData> s_ExperienceTableMap = new Dictionary<int, ExperienceTableStaticData>();
    
        public static void InitStaticData(string inDataText)
        {
            if (s_ExperienceTableMap.Count > 0)  
                return;
    
            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<ExperienceTableStaticData>();
    
            // If a Level appears twice, Add throws ArgumentException.
            foreach (var _o in _data)
                s_ExperienceTableMap.Add(_o.Level, _o);
        }
        #endregion
    }
}
