/*
 * Keeps a static list of filter words read from table text. It offers two checks on input: whether
 * the input contains any listed word, ignoring case, and whether its encoded byte length goes over
 * a limit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Project.Script.Util;

namespace Game
{
	public class FilterTableStaticData
	{
		public string Content = string.Empty;
	
		#region Static Table Control
		public static List<string> s_FilterWordList = new List<string>();
	
		public static void InitStaticData(string inDataText)
		{
			if (s_FilterWordList.Count > 0)  
				return;
	
			var _xmltable = new DataTable(inDataText);
			var _data = _xmltable.CreateDataObjectByTable<FilterTableStaticData>();
	
			foreach (var _o in _data)
			{
				// Blank entries are dropped because Contains("") is true for every string, which
				// would flag all input.
				if(_o.Content != string.Empty)
					s_FilterWordList.Add(_o.Content);
            }
		}

	    public static bool IsFilterWord(string inCheckString)
	    {
			foreach (var eachfilter in s_FilterWordList) 
			{
				// This is a substring match, so the word "ab" flags "Cabin". Both sides are
				// lowercased with the current culture on every pass, and a null input throws.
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
	            // The byte count depends on the platform's Encoding.Default. Under UTF-8, "ab中"
	            // sums 1+1+3=5, so with a limit of 4 the method returns true at the third char. An
	            // empty string returns false.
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
