/*
 * Turns each reward row into fourteen int-to-int maps, one per string column from
 * ChurchLevelUPReward to EventComplete, and stores the row in a static map keyed by MemberType.
 * InitStaticData runs once and parses the columns in declaration order, each as '#'-separated
 * "key:value" pairs. A row reaches s_SpiritRewardTableMap only after all fourteen columns parse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
    public class SpiritRewardTableStaticData
    {
        public int MemberType;
        /// <summary>
        /// Each of these strings must hold at least one "key:value" pair. An empty column splits
        /// into one empty entry that Convert.ToInt32 rejects, so a row cannot leave a reward blank.
        /// </summary>
        public string ChurchLevelUPReward = string.Empty;
        public string DailyLoginReward = string.Empty;
        public string ChurchReceiveReward = string.Empty;
        public string PrayerReceiveReward = string.Empty;
        public string PrayReward = string.Empty;
        public string PrayerAmount = string.Empty;
        public string LoveComplete = string.Empty;
        public string FaithComplete = string.Empty;
        public string Dedicate = string.Empty;
        public string QuestComplete = string.Empty;
        public string PKVictory = string.Empty;
        public string WarVictory = string.Empty;
        public string StoredValue = string.Empty;
        public string EventComplete = string.Empty;

        /// <summary>
        /// Each map matches the string column with the same name minus the Map suffix. The maps
        /// start empty for each instance, and only InitStaticData fills them.
        /// </summary>
        public Dictionary<int, int> m_ChurchLevelUPRewardMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_DailyLoginRewardMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_ChurchReceiveRewardMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_PrayerReceiveRewardMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_PrayRewardMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_PrayerAmountMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_LoveCompleteMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_FaithCompleteMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_DedicateMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_QuestCompleteMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_PKVictoryMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_WarVictoryMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_StoredValueMap = new Dictionary<int, int>();
        public Dictionary<int, int> m_EventCompleteMap = new Dictionary<int, int>();

        #region Static Table Control
        public static Dictionary<int, SpiritRewardTableStaticData> s_SpiritRewardTableMap = new Dictionary<int, SpiritRewardTableStaticData>();

        public static void InitStaticData(string inDataText)
        {
            if (s_SpiritRewardTableMap.Count > 0)  
                return;

            var _xmltable = new DataTable(inDataText);
            var _data = _xmltable.CreateDataObjectByTable<SpiritRewardTableStaticData>();
    
            foreach (var _o in _data)
            {
                // "1:50#2:100" gives m_ChurchLevelUPRewardMap {1→50, 2→100}. The number before the
                // colon is the key and the number after it is the value.
                var _churchLevelUPRewardStrAry = _o.ChurchLevelUPReward.Split('#');
                for(int i = 0; i< _churchLevelUPRewardStrAry.Length; i++)
                {
                    var _eachItem = _churchLevelUPRewardStrAry[i].Split(':');

                    // Convert.ToInt32 uses the current culture and allows surrounding spaces and a
                    // sign, so " 3 :+20" parses as 3→20. A number outside the int range throws
                    // OverflowException.
                    _o.m_ChurchLevelUPRewardMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                // DailyLoginReward is split the same way. A trailing '#', as in "1:5#", adds an
                // empty last entry that throws FormatException.
                var _dailyLoginRewardStrAry = _o.DailyLoginReward.Split('#');
                for(int i = 0; i< _dailyLoginRewardStrAry.Length; i++)
                {
                    var _eachItem = _dailyLoginRewardStrAry[i].Split(':');
                                        
                    _o.m_DailyLoginRewardMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _churchReceiveRewardStrAry = _o.ChurchReceiveReward.Split('#');
                for(int i = 0; i< _churchReceiveRewardStrAry.Length; i++)
                {
                    var _eachItem = _churchReceiveRewardStrAry[i].Split(':');
                                        
                    // A key repeated within one column, such as "7:1#7:2", makes Add throw
                    // ArgumentException. Keys can repeat across columns because each column has
                    // its own map.
                    _o.m_ChurchReceiveRewardMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _prayerReceiveRewardStrAry = _o.PrayerReceiveReward.Split('#');
                for(int i = 0; i< _prayerReceiveRewardStrAry.Length; i++)
                {
                    var _eachItem = _prayerReceiveRewardStrAry[i].Split(':');
                                        
                    // An entry with no colon, such as "4", gives a one-element array, so
                    // _eachItem[1] throws IndexOutOfRangeException.
                    _o.m_PrayerReceiveRewardMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                var _prayRewardStrAry = _o.PrayReward.Split('#');
                for(int i = 0; i< _prayRewardStrAry.Length; i++)
                {
                    var _eachItem = _prayRewardStrAry[i].Split(':');
                                        
                    // Text after a second colon is dropped, so "2:10:99" stores 2→10.
                    _o.m_PrayRewardMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _prayerAmountStrAry = _o.PrayerAmount.Split('#');
                for(int i = 0; i< _prayerAmountStrAry.Length; i++)
                {
                    var _eachItem = _prayerAmountStrAry[i].Split(':');
                                        
                    // Columns are parsed in a fixed order. An error in PrayerAmount leaves the
                    // five maps above it filled and the eight below it empty, and the row is
                    // dropped along with the exception.
                    _o.m_PrayerAmountMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _loveCompleteStrAry = _o.LoveComplete.Split('#');
                for(int i = 0; i< _loveCompleteStrAry.Length; i++)
                {
                    var _eachItem = _loveCompleteStrAry[i].Split(':');
                                        
                    _o.m_LoveCompleteMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _faithCompleteStrAry = _o.FaithComplete.Split('#');
                for(int i = 0; i< _faithCompleteStrAry.Length; i++)
                {
                    var _eachItem = _faithCompleteStrAry[i].Split(':');
                                        
                    // Any exception escapes InitStaticData and ends the whole load. Rows added
                    // before it remain, and because the Count guard then sees entries, a later
                    // call does not retry.
                    _o.m_FaithCompleteMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _dedicateStrAry = _o.Dedicate.Split('#');
                for(int i = 0; i< _dedicateStrAry.Length; i++)
                {
                    var _eachItem = _dedicateStrAry[i].Split(':');
                                        
                    _o.m_DedicateMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _questCompleteAry = _o.QuestComplete.Split('#');
                for(int i = 0; i< _questCompleteAry.Length; i++)
                {
                    var _eachItem = _questCompleteAry[i].Split(':');
                                        
                    // '#' separates pairs and ':' separates key from value. Split offers no
                    // escaping, so neither character can appear inside a number.
                    _o.m_QuestCompleteMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _pkVictoryStrAry = _o.PKVictory.Split('#');
                for(int i = 0; i< _pkVictoryStrAry.Length; i++)
                {
                    var _eachItem = _pkVictoryStrAry[i].Split(':');
                                        
                    _o.m_PKVictoryMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _warVictoryStrAry = _o.WarVictory.Split('#');
                for(int i = 0; i< _warVictoryStrAry.Length; i++)
                {
                    var _eachItem = _warVictoryStrAry[i].Split(':');
                                        
                    _o.m_WarVictoryMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }


                var _storedValueStrAry = _o.StoredValue.Split('#');
                for(int i = 0; i< _storedValueStrAry.Length; i++)
                {
                    var _eachItem = _storedValueStrAry[i].Split(':');
                                        
                    // A negative entry such as "1:-10" parses and is stored unchanged, because no
                    // range is checked here.
                    _o.m_StoredValueMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }

                
                var _eventCompleteStrAry = _o.EventComplete.Split('#');
                for(int i = 0; i< _eventCompleteStrAry.Length; i++)
                {
                    var _eachItem = _eventCompleteStrAry[i].Split(':');
                                        
                    // EventComplete is the last of the fourteen columns. Once it parses, the row
                    // has all of its maps.
                    _o.m_EventCompleteMap.Add(Convert.ToInt32(_eachItem[0]), Convert.ToInt32(_eachItem[1]));
                }
                

                // A second row with the same MemberType throws here, after its fourteen maps have
                // already been built. The first row stays in the map.
                s_SpiritRewardTableMap.Add(_o.MemberType, _o);
            }
        }
        #endregion
    }
}
