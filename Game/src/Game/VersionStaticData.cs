/*
 * Keeps the first non-null version text it receives; later calls leave it unchanged.
 */
using Assets.Project.Script.Util;

namespace Game
{
	public class VersionStaticData
	{
		
		public static string s_VersionTableMap;

		public static void InitStaticData (string inDataText)
		{
			if (s_VersionTableMap != null)
				return;

			s_VersionTableMap = inDataText;

		}
	}
}
