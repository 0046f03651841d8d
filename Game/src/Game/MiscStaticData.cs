/*
 * Holds one settings row in a static instance. InitStaticData keeps the first row parsed from the
 * table text and ignores any others. Callers read the public fields through s_MiscStaticData.
 */
using UnityEngine;
using Assets.Project.Script.Util;

namespace Game
{
    public class MiscStaticData
    {
		/// <summary>
		/// Stays null until InitStaticData finds at least one row. With an empty table it remains
		/// null, and the next call tries again.
		/// </summary>
		public static MiscStaticData s_MiscStaticData;

		#region Static Table Control
		public static void InitStaticData(string inDataText)
		{
			if (s_MiscStaticData != null)  
				return;

			var _xmltable = new DataTable(inDataText);
			var _data = _xmltable.CreateDataObjectByTable<MiscStaticData>();
			if(_data.Length > 0)
				s_MiscStaticData = _data[0];
		}
		#endregion
  
		public int FBRequestRewardItemCount;
		public int FBRequestRewardCount;
		public int FriendSendGiftCount;
		public int FriendInviteCount;
        /// <summary>
        /// From here on the fields have initial values in code. The four counts above start at 0,
        /// and FBRequestRewardItemID below starts empty.
        /// </summary>
        public int DefaultActionPoint = 10;
        public int MaxPointCountOfCountry = 100;
        public int DefaultPointCountOfCountry = 12;
        public int BattleSceneBuyHPItemPrice = 5;
        public int BattleSceneBuyMPItemPrice = 5;
        public int ComboSecond = 5;
        public int Resurrection = 30;
        public int DrinkWaterIndexCount = 5;
        public int PVEIndexCount = 3;
        public int PVEAddGoldCount = 3;
        public int PVEMinGold = 15;
        public int PVEMaxGold = 50;
        public int PVPTimes = 20;
        public int AddPVPTimes = 10;
        public int AddPVPTimesCostGold = 10;
        public int PVPColdDown = 300;
        public int ClearPVPColdDownCostGold = 10;
        public int PVPTime = 300;
        public int PVPFragmentLimit = 200;
        public int PVPRecordCount = 10;
        public int PVPScoreTransformFragment = 500;
        /// <summary>
        /// ComboHitSkillCount1–4 start at 5, 15, 25 and 50. ComboHitSkillPower1–4 start at 1.2,
        /// 1.5, 2 and 3. Each Count and Power with the same suffix form a pair.
        /// </summary>
        public int ComboHitSkillCount1 = 5;
        public int ComboHitSkillCount2 = 15;
        public int ComboHitSkillCount3 = 25;
        public int ComboHitSkillCount4 = 50;
        public float ComboHitSkillPower1 = 1.2f;
        public float ComboHitSkillPower2 = 1.5f;
        public float ComboHitSkillPower3 = 2f;
        public float ComboHitSkillPower4 = 3f;
		/// <summary>
		/// This is the only string field, while the others are numeric.
		/// </summary>
		public string FBRequestRewardItemID = string.Empty;
        public float AngryPointCollectSpeed = 1.5f;
    }
}
