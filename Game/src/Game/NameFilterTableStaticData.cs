/*
 * Holds a separate static list of name filter words, loaded once from table text. It has the same
 * case-insensitive substring check and byte-limit check as FilterTableStaticData, and the two word
 * lists never mix.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
	public class NameFilterTableStaticData
	{
		public string Content = string.Empty;
	
		#region Static Table Control
		public static List<string> s_NameFilterWordList = new List<string>();
	
		public static void InitStaticData(string inDataText)
		{
			if (s_NameFilterWordList.Count > 0)  
				return;
	
			var _xmltable = new DataTable(inDataText);
			var _data = _xmltable.CreateDataObjectByTable<NameFilterTableStaticData>();
	
			foreach (var _o in _data)
			{
				// Empty words are skipped because an empty Contains match would flag every name.
				if(_o.Content != string.Empty)
					s_NameFilterWordList.Add(_o.Content);
			}
		}
		
		public static bool IsFilterWord(string inCheckString)
		{
			foreach (var eachfilter in s_NameFilterWordList) 
			{
				if (inCheckString.ToLower().Contains(eachfilter.ToLower()))
					return true;
			}
			
			return false;
		}
		
		public static bool OnCheckInputOverLimit(string inchatmsg, int inOverlimit)
		{
			int _count = 0;
			for (int i = 0; i < inchatmsg.Length; i++)
			{
				string _chk = inchatmsg.Substring(i, 1);
				// Each char adds as many bytes as Encoding.Default gives it, and the loop returns
				// true as soon as the sum passes inOverlimit. A limit of 0 flags any non-empty
				// string.
				int _bytecounts = System.Text.Encoding.Default.GetBytes(_chk).Length;
				_count += _bytecounts;
				
				if (_count > inOverlimit)
					return true;
			}
			
			return false;
		}
		#endregion
	}
}
