/*
 * Keeps the player's profile, progress and switches in one shared instance, and persists them
 * through ObscuredPrefs. Each property works the same way. Its backing field starts at a sentinel
 * meaning "not loaded": -1 for ObscuredInt, empty string for strings, and null for collections.
 * The first get reads the pref and caches it, and every set writes the cache and the pref
 * together. Lists and dictionaries are stored as comma-joined strings. Modelfile, IconName and
 * BadgeName have no storage of their own and turn UseModel and Medal into asset names. AddItem and
 * OnSetTeachingStep change a cached collection and then assign it back, so the setter saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
		
		
public class PlayerData
{
	/// <summary>
	/// A plain field with no pref behind it, so its value lasts only for the current session.
	/// </summary>
	public GameObject m_Player;
	/// <summary>
	/// The static initializer runs the private constructor once, so every caller shares this one
	/// instance.
	/// </summary>
	public static PlayerData s_PlayerData = new PlayerData();
	
	private PlayerData()
	{
		// Points the static at the instance under construction; the static initializer then
		// assigns the same object again.
		s_PlayerData = this;
	}
	private string m_Name = string.Empty;
	public string Name
	{
		get
		{
			// Empty string doubles as "not loaded", so if the stored name is empty, every read
			// goes back to ObscuredPrefs.
			if(m_Name == string.Empty)
			{
				m_Name = ObscuredPrefs.GetString("Name",string.Empty);
				return m_Name;
			}	
			return m_Name;
		}
		set
		{
			m_Name = value;
			ObscuredPrefs.SetString("Name",value);
		}	
	}
	
	private ObscuredInt m_Duty = -1;
	public ObscuredInt Duty
	{
		get
		{
			// -1 marks "not loaded". If a value of -1 is ever stored, each read reloads it from
			// prefs. With no saved key, Duty starts at 1.
			if(m_Duty == -1)
			{
				m_Duty = ObscuredPrefs.GetInt("Duty",1);
				return m_Duty;
			}	
			return m_Duty;
		}
		set
		{
			m_Duty = value;
			ObscuredPrefs.SetInt("Duty",value);
		}	
	}
	
	
	private ObscuredInt m_Spirit = -1;
	public ObscuredInt Spirit
	{
		get
		{
			if(m_Spirit == -1)
			{
				m_Spirit = ObscuredPrefs.GetInt("Spirit",0);
				return m_Spirit;
			}	
			return m_Spirit;
		}
		set
		{
			m_Spirit = value;
			ObscuredPrefs.SetInt("Spirit",value);
		}	
	}
	
	private ObscuredInt m_TotalSpirit = -1;
	public ObscuredInt TotalSpirit
	{
		get
		{
			if(m_TotalSpirit == -1)
			{
				m_TotalSpirit = ObscuredPrefs.GetInt("TotalSpirit",0);
				return m_TotalSpirit;
			}	
			return m_TotalSpirit;
		}
		set
		{
			m_TotalSpirit = value;
			ObscuredPrefs.SetInt("TotalSpirit",value);
		}	
	}
	
	private List<string> m_PrayerList;
	public List<string> PrayerList
	{
		get
		{
			if(m_PrayerList == null)
			{
				// A key that was never saved gives an empty string, and Split turns that into one
				// empty entry. A fresh PrayerList therefore has Count 1 and holds "".
				string tempStr = ObscuredPrefs.GetString("PrayerList",string.Empty);
				// Entries must not contain commas: "a,b" saved as one item comes back as two.
				string[] temparray = tempStr.Split(',');
				m_PrayerList = new List<string>();
				foreach(string iStr in temparray)
				{
					m_PrayerList.Add(iStr);
				}
				return m_PrayerList;
			}	
			return m_PrayerList;
		}
		set
		{
			// Keeps the caller's list object itself. Later Add or Remove calls on it change the
			// cache, but nothing is saved until the list is assigned again.
			m_PrayerList = value;
			string SaveStr = string.Empty;
			// Joins entries with commas and no trailing separator, e.g. ["x","y","z"] becomes
			// "x,y,z".
			for(int i=0;i<value.Count;i++)
			{
				SaveStr += value[i];
				if(i < (value.Count-1))
					SaveStr += ",";
			}
			ObscuredPrefs.SetString("PrayerList",SaveStr);
		}	
	}
	
	private ObscuredInt m_UseModel = -1;
	public ObscuredInt UseModel
	{
		get
		{
			if(m_UseModel == -1)
			{
				m_UseModel = ObscuredPrefs.GetInt("UseModel",1);
				return m_UseModel;
			}	
			return m_UseModel;
		}
		set
		{
			m_UseModel = value;
			ObscuredPrefs.SetInt("UseModel",value);
		}	
	}
	
	private ObscuredInt m_ChangeModelCount = -1;
	public ObscuredInt ChangeModelCount
	{
		get
		{
			if(m_ChangeModelCount == -1)
			{
				m_ChangeModelCount = ObscuredPrefs.GetInt("ChangeModelCount",1);
				return m_ChangeModelCount;
			}	
			return m_ChangeModelCount;
		}
		set
		{
			m_ChangeModelCount = value;
			ObscuredPrefs.SetInt("ChangeModelCount",value);
		}	
	}
	
	private ObscuredInt m_Medal = -1;
	public ObscuredInt Medal
	{
		get
		{
			if(m_Medal == -1)
			{
				m_Medal = ObscuredPrefs.GetInt("Medal",1);
				return m_Medal;
			}	
			return m_Medal;
		}
		set
		{
			m_Medal = value;
			ObscuredPrefs.SetInt("Medal",value);
		}	
	}
	
	private Dictionary<string,string> m_PastorList;
	public Dictionary<string,string> PastorList
	{
		get
		{
			if(m_PastorList == null)
			{
				string tempStr = ObscuredPrefs.GetString("PastorList",string.Empty);
				string[] temparray = tempStr.Split(',');
				m_PastorList = new Dictionary<string, string>();
				// The stored string alternates key and value: "k1,v1,k2,v2" yields {k1:v1, k2:v2}.
				for(int i=0;i<temparray.Length;i+=2)
				{
					// A one-element split only happens for an empty or single-token string, and
					// this check keeps that case from reading past the array. A list of 3, 5 or
					// more tokens still reads temparray[i+1] past the end and throws. A repeated
					// key throws from Dictionary.Add.
					if(temparray.Length == 1)
						break;
					m_PastorList.Add(temparray[i],temparray[i+1]);							
				}
				return m_PastorList;
			}	
			return m_PastorList;
		}
		set
		{
			m_PastorList = value;
			string SaveStr = string.Empty;
			foreach(string iStr in m_PastorList.Keys)
			{
				// Writes key and value followed by commas, e.g. {a:"x", b:"y"} builds "a,x,b,y,".
				SaveStr = SaveStr + iStr + ",";
				SaveStr = SaveStr + m_PastorList[iStr] + ",";
			}
			// Drops the final comma, so "a,x,b,y," is stored as "a,x,b,y". An empty dictionary
			// stays an empty string, which reloads as an empty dictionary.
			if(SaveStr.Length > 0)
				SaveStr = SaveStr.Substring(0,SaveStr.Length - 1);
			ObscuredPrefs.SetString("PastorList",SaveStr);
		}	
	}
											
	
	private Dictionary<string,int> m_ItemList;
	public Dictionary<string,int> ItemList
	{
		get
		{
			if(m_ItemList == null)
			{
				string tempStr = ObscuredPrefs.GetString("ItemList",string.Empty);
				string[] temparray = tempStr.Split(',');
				m_ItemList = new Dictionary<string, int>();
				for(int i=0;i<temparray.Length;i+=2)
				{
					if(temparray.Length == 1)
						break;
					// Counts must be integer text: a value that int.Parse cannot read throws a
					// FormatException and leaves m_ItemList half-filled.
					m_ItemList.Add(temparray[i],int.Parse(temparray[i+1]));												
				}
				return m_ItemList;
			}	
			return m_ItemList;
		}
		set
		{
			m_ItemList = value;
			string SaveStr = string.Empty;
			foreach(string iStr in m_ItemList.Keys)
			{
				SaveStr = SaveStr + iStr + ",";
				// The int count is turned into text by string concatenation, so {gem:3} saves as
				// "gem,3".
				SaveStr = SaveStr + m_ItemList[iStr] + ",";
			}
			if(SaveStr.Length > 0)
				SaveStr = SaveStr.Substring(0,SaveStr.Length - 1);
			ObscuredPrefs.SetString("ItemList",SaveStr);
		}	
	}

	/// <summary>
	/// Holds "1" or "0" once loaded; the empty string means it has not been read yet.
	/// </summary>
	private string m_Music = string.Empty;
	private bool IsOpen()
	{
		// Only the exact text "1" counts as on, so any other stored value reads as off.
		if(m_Music == "1")
			return true;
		return false;
	}
	/// <summary>
	/// Converts a bool to "1" or "0". The setters of all seven bool switches share it, so each pref
	/// holds exactly one of these two strings after any set.
	/// </summary>
	private string getOpen(bool inbool)
	{
		if(inbool)
			return "1";
		else
			return "0";
	}
	public bool Music
	{
		get
		{
			if(m_Music == string.Empty)
			{
				// Defaults to on. Writing the value back right away makes sure the key exists in
				// prefs after the first read.
				m_Music = ObscuredPrefs.GetString("Music","1");
				ObscuredPrefs.SetString("Music",m_Music);
				return IsOpen();
			}
			return IsOpen();
		}
		set
		{
			m_Music = getOpen(value);
			ObscuredPrefs.SetString("Music",m_Music);
		}	
	}
	private string m_Audio = string.Empty;
	private bool IsAudioOpen()
	{
		if(m_Audio == "1")
			return true;
		return false;
	}
	
	public bool Audio
	{
		get
		{
			if(m_Audio == string.Empty)
			{
				// Same scheme as Music under the "Audio" key, with on as the default.
				m_Audio = ObscuredPrefs.GetString("Audio","1");
				ObscuredPrefs.SetString("Audio",m_Audio);
				return IsAudioOpen();
			}
			return IsAudioOpen();
		}
		set
		{
			m_Audio = getOpen(value);
			ObscuredPrefs.SetString("Audio",m_Audio);
		}	
	}
	
	private ObscuredInt m_PrayerCount = -1;
	public ObscuredInt PrayerCount
	{
		get
		{
			if(m_PrayerCount == -1)
			{
				m_PrayerCount = ObscuredPrefs.GetInt("PrayerCount",0);
				return m_PrayerCount;
			}	
			return m_PrayerCount;
		}
		set
		{
			m_PrayerCount = value;
			ObscuredPrefs.SetInt("PrayerCount",value);
		}	
	}
	
	private string m_Account = string.Empty;
	public string Account
	{
		get
		{
			if(m_Account == string.Empty)
			{
				m_Account = ObscuredPrefs.GetString("Account",string.Empty);
				return m_Account;
			}	
			return m_Account;
		}
		set
		{
			m_Account = value;
			ObscuredPrefs.SetString("Account",value);
		}	
	}
	private string m_Password = string.Empty;
	public string Password
	{
		get
		{
			if(m_Password == string.Empty)
			{
				m_Password = ObscuredPrefs.GetString("Password",string.Empty);
				return m_Password;
			}	
			return m_Password;
		}
		set
		{
			m_Password = value;
			ObscuredPrefs.SetString("Password",value);
		}	
	}
	
	private List<string> m_ReadMailList;
	public List<string> ReadMailList
	{
		get
		{
			if(m_ReadMailList == null)
			{
				string tempStr = ObscuredPrefs.GetString("ReadMailList",string.Empty);
				string[] temparray = tempStr.Split(',');
				m_ReadMailList = new List<string>();
				foreach(string iStr in temparray)
				{
					m_ReadMailList.Add(iStr);
				}
				return m_ReadMailList;
			}	
			return m_ReadMailList;
		}
		set
		{
			m_ReadMailList = value;
			string SaveStr = string.Empty;
			for(int i=0;i<value.Count;i++)
			{
				SaveStr += value[i];
				if(i < (value.Count-1))
					SaveStr += ",";
			}
			ObscuredPrefs.SetString("ReadMailList",SaveStr);
		}	
	}
	
	private ObscuredInt m_GetrewardCount = -1;
	public ObscuredInt GetrewardCount
	{
		get
		{
			if(m_GetrewardCount == -1)
			{
				// With no saved key this count starts at 20, not 0.
				m_GetrewardCount = ObscuredPrefs.GetInt("GetrewardCount",20);
				return m_GetrewardCount;
			}	
			return m_GetrewardCount;
		}
		set
		{
			m_GetrewardCount = value;
			ObscuredPrefs.SetInt("GetrewardCount",value);
		}	
	}
	
	
	/// <summary>
	/// Works on the cached dictionary itself, then assigns it back so the setter saves the whole
	/// map again.
	/// </summary>
	public void AddItem(string inItem,int inItemCount)
	{		
		Dictionary<string,int> tempItemList = ItemList;
		if(!tempItemList.ContainsKey(inItem))
		{
			// Negative counts are added as given, so AddItem("gem",-2) on {gem:3} gives 1 and does
			// not clamp at zero.
			tempItemList.Add(inItem,inItemCount);
		}
		else
		{
			// Example: with {gem:3}, AddItem("gem",2) makes 5 and saves "gem,5".
			tempItemList[inItem]+= inItemCount;
		}
		// Without this assignment the change would stay only in memory.
		ItemList = tempItemList;
	}
	private string m_Modelfile = string.Empty;
	public string Modelfile
	{
		get{
			// Reads UseModel through the shared instance. UseModel loads from prefs with a default
			// of 1, so -1 only shows up if -1 was stored.
			if(s_PlayerData.UseModel == -1)
					return string.Empty;
			if(s_PlayerData.UseModel == 1)
				m_Modelfile = "Model/Sheep_Green";
			else if(s_PlayerData.UseModel == 2)
				m_Modelfile = "Model/Sheep_Purple";
			else if(s_PlayerData.UseModel == 3)
				m_Modelfile = "Model/Sheep_Red";
			else if(s_PlayerData.UseModel == 4)
				m_Modelfile = "Model/Sheep_Blue";
			else if(s_PlayerData.UseModel == 5)
				m_Modelfile = "Model/Sheep_Yellow";		
			// For UseModel values outside 1–5, m_Modelfile is not updated. The result is then
			// whatever was set before, or empty if nothing ever matched.
			return m_Modelfile;	
		}
	}
	private string m_IconName = string.Empty;
	public string IconName
	{
		get{
			if(s_PlayerData.UseModel == -1)
					return string.Empty;
			if(s_PlayerData.UseModel == 1)
				m_IconName = "Avatar-Green Sheep";
			else if(s_PlayerData.UseModel == 2)
				m_IconName = "Avatar-Purple Sheep";
			else if(s_PlayerData.UseModel == 3)
				m_IconName = "Avatar-Red Sheep";
			else if(s_PlayerData.UseModel == 4)
				m_IconName = "Avatar-Blue Sheep";
			else if(s_PlayerData.UseModel == 5)
				m_IconName = "Avatar-Gazelle";		
			// As with Modelfile, an unmatched UseModel returns the last matched name or the
			// initial empty string.
			return m_IconName;	
		}
	}
	private string m_BadgeName = string.Empty;
	public string BadgeName
	{
		get{
			// Medal loads with a default of 1, so a new player gets "Gem_LV1".
			if(s_PlayerData.Medal == -1)
					return string.Empty;
			if(s_PlayerData.Medal == 1)
				m_BadgeName = "Gem_LV1";
			else if(s_PlayerData.Medal == 2)
				m_BadgeName = "Gem_LV2";
			else if(s_PlayerData.Medal == 3)
				m_BadgeName = "Gem_LV3";
			else if(s_PlayerData.Medal == 4)
				m_BadgeName = "Gem_LV4";
			else if(s_PlayerData.Medal == 5)
				m_BadgeName = "Gem_LV5";		
			else if(s_PlayerData.Medal == 6)
				m_BadgeName = "Gem_LV6";
			else if(s_PlayerData.Medal == 7)
				m_BadgeName = "Gem_LV7";
			else if(s_PlayerData.Medal == 8)
				m_BadgeName = "Gem_LV8";	
			else if(s_PlayerData.Medal == 9)
				m_BadgeName = "Gem_LV9";	
			else if(s_PlayerData.Medal == 10)
				m_BadgeName = "Gem_LV10";	
			// Medal values above 10 or below 1, other than -1, return the previous badge name or
			// empty.
			return m_BadgeName;	
		}
	}
	
	private ObscuredInt m_ChatNo = -1;
	public ObscuredInt ChatNo
	{
		get
		{
			if(m_ChatNo == -1)
			{
				m_ChatNo = ObscuredPrefs.GetInt("ChatNo",0);
				return m_ChatNo;
			}	
			return m_ChatNo;
		}
		set
		{
			m_ChatNo = value;
			ObscuredPrefs.SetInt("ChatNo",value);
		}	
	}
	
	private ObscuredInt m_OldBibleVolume = -1;
	public ObscuredInt OldBibleVolume
	{
		get
		{
			if(m_OldBibleVolume == -1)
			{
				m_OldBibleVolume = ObscuredPrefs.GetInt("OldBibleVolume",0);
				return m_OldBibleVolume;
			}	
			return m_OldBibleVolume;
		}
		set
		{
			m_OldBibleVolume = value;
			ObscuredPrefs.SetInt("OldBibleVolume",value);
		}	
	}
	
	private ObscuredInt m_OldBiblePage = -1;
	public ObscuredInt OldBiblePage
	{
		get
		{
			if(m_OldBiblePage == -1)
			{
				m_OldBiblePage = ObscuredPrefs.GetInt("OldBiblePage",0);
				return m_OldBiblePage;
			}	
			return m_OldBiblePage;
		}
		set
		{
			m_OldBiblePage = value;
			ObscuredPrefs.SetInt("OldBiblePage",value);
		}	
	}
	private ObscuredInt m_NewBibleVolume = -1;
	public ObscuredInt NewBibleVolume
	{
		get
		{
			if(m_NewBibleVolume == -1)
			{
				m_NewBibleVolume = ObscuredPrefs.GetInt("NewBibleVolume",0);
				return m_NewBibleVolume;
			}	
			return m_NewBibleVolume;
		}
		set
		{
			m_NewBibleVolume = value;
			ObscuredPrefs.SetInt("NewBibleVolume",value);
		}	
	}
	
	private ObscuredInt m_NewBiblePage = -1;
	public ObscuredInt NewBiblePage
	{
		get
		{
			if(m_NewBiblePage == -1)
			{
				m_NewBiblePage = ObscuredPrefs.GetInt("NewBiblePage",0);
				return m_NewBiblePage;
			}	
			return m_NewBiblePage;
		}
		set
		{
			m_NewBiblePage = value;
			ObscuredPrefs.SetInt("NewBiblePage",value);
		}	
	}
	
	private string m_FirstTime = string.Empty;
	public string FirstTime
	{
		get
		{
			if(m_FirstTime == string.Empty)
			{
				// The pref key is "NowTime", not "FirstTime"; any other code that reads this date
				// must use that key.
				m_FirstTime = ObscuredPrefs.GetString("NowTime",string.Empty);
				return m_FirstTime;
			}	
			return m_FirstTime;
		}
		set
		{
			m_FirstTime = value;
			ObscuredPrefs.SetString("NowTime",value);
		}	
	}
	
	/// <summary>
	/// Returns true when no date has been stored or the stored text differs from today's short
	/// date. For example, a value saved yesterday gives true, and one saved today gives false.
	/// </summary>
	public bool ResetDate()
	{
		if(FirstTime == string.Empty)
			return true;
		// Compares strings formatted with "d" under the current culture, so a stored value must be
		// written in that same format to ever match.
		if(FirstTime != System.DateTime.Now.ToString("d"))
			return true;
		return false;
	}
	
	
	private List<string> m_TeachingStep;
	public List<string> TeachingStep
	{
		get
		{
			if(m_TeachingStep == null)
			{
				string tempStr = ObscuredPrefs.GetString("TeachingStep",string.Empty);
				// A never-saved TeachingStep also loads as one empty entry, just like PrayerList.
				string[] temparray = tempStr.Split(',');
				m_TeachingStep = new List<string>();
				foreach(string iStr in temparray)
				{
					m_TeachingStep.Add(iStr);
				}
				return m_TeachingStep;
			}	
			return m_TeachingStep;
		}
		set
		{
			m_TeachingStep = value;
			string SaveStr = string.Empty;
			for(int i=0;i<value.Count;i++)
			{
				SaveStr += value[i];
				if(i < (value.Count-1))
					SaveStr += ",";
			}
			ObscuredPrefs.SetString("TeachingStep",SaveStr);
		}	
	}
	/// <summary>
	/// Returns true while the step is not yet recorded. Because of the empty entry above,
	/// OnCheckTeachingStep("") already returns false on a fresh profile.
	/// </summary>
	public bool OnCheckTeachingStep(string inKey)
	{
		if(TeachingStep.Contains(inKey))
			return false;
		return true;
	}
	/// <summary>
	/// Records each step at most once, and saves to prefs only when something was actually added.
	/// </summary>
	public void OnSetTeachingStep(string inStep)
	{
		List<string> tempList = TeachingStep;
		if(!tempList.Contains(inStep))
		{
			tempList.Add(inStep);
			TeachingStep = tempList;
		}
	}
	
	
	private ObscuredInt m_IsGiveTeachingReward = -1;
	public ObscuredInt IsGiveTeachingReward
	{
		get
		{
			if(m_IsGiveTeachingReward == -1)
			{
				// An ObscuredInt used as a flag; 0 is the default when the key is missing.
				m_IsGiveTeachingReward = ObscuredPrefs.GetInt("IsGiveTeachingReward",0);
				return m_IsGiveTeachingReward;
			}	
			return m_IsGiveTeachingReward;
		}
		set
		{
			m_IsGiveTeachingReward = value;
			ObscuredPrefs.SetInt("IsGiveTeachingReward",value);
		}	
	}
	
	private string m_canLogin = string.Empty;
	private bool IscanLoginOpen()
	{
		if(m_canLogin == "1")
			return true;
		return false;
	}
	public bool canLogin
	{
		get
		{
			if(m_canLogin == string.Empty)
			{
				// Defaults to allowed, and writes "1" back so the key exists after the first read;
				// canSendMail, canSpeak and canPray below follow the same pattern.
				m_canLogin = ObscuredPrefs.GetString("canLogin","1");
				ObscuredPrefs.SetString("canLogin",m_canLogin);
				return IscanLoginOpen();
			}
			return IscanLoginOpen();
		}
		set
		{
			m_canLogin = getOpen(value);
			ObscuredPrefs.SetString("canLogin",m_canLogin);
		}	
	}
	private string m_canSendMail = string.Empty;
	private bool IscanSendMail()
	{
		if(m_canSendMail == "1")
			return true;
		return false;
	}
	public bool canSendMail
	{
		get
		{
			if(m_canSendMail == string.Empty)
			{
				m_canSendMail = ObscuredPrefs.GetString("canSendMail","1");
				ObscuredPrefs.SetString("canSendMail",m_canSendMail);
				return IscanSendMail();
			}
			return IscanSendMail();
		}
		set
		{
			m_canSendMail = getOpen(value);
			ObscuredPrefs.SetString("canSendMail",m_canSendMail);
		}	
	}
	private string m_canSpeak = string.Empty;
	private bool IscanSpeak()
	{
		if(m_canSpeak == "1")
			return true;
		return false;
	}
	public bool canSpeak
	{
		get
		{
			if(m_canSpeak == string.Empty)
			{
				m_canSpeak = ObscuredPrefs.GetString("canSpeak","1");
				ObscuredPrefs.SetString("canSpeak",m_canSpeak);
				return IscanSpeak();
			}
			return IscanSpeak();
		}
		set
		{
			m_canSpeak = getOpen(value);
			ObscuredPrefs.SetString("canSpeak",m_canSpeak);
		}	
	}
	
	private string m_canPray = string.Empty;
	private bool IscanPray()
	{
		if(m_canPray == "1")
			return true;
		return false;
	}
	public bool canPray
	{
		get
		{
			if(m_canPray == string.Empty)
			{
				m_canPray = ObscuredPrefs.GetString("canPray","1");
				ObscuredPrefs.SetString("canPray",m_canPray);
				return IscanPray();
			}
			return IscanPray();
		}
		set
		{
			m_canPray = getOpen(value);
			ObscuredPrefs.SetString("canPray",m_canPray);
		}	
	}
	
	private ObscuredInt m_InGame = -1;
	public ObscuredInt InGame
	{
		get
		{
			if(m_InGame == -1)
			{
				// Loads 0 when missing; like the other int properties, -1 cannot be kept as a real
				// value without forcing a reload on every read.
				m_InGame = ObscuredPrefs.GetInt("InGame",0);
				return m_InGame;
			}	
			return m_InGame;
		}
		set
		{
			m_InGame = value;
			ObscuredPrefs.SetInt("InGame",value);
		}	
	}
	
	private ObscuredInt m_lastprayid = -1;
	public ObscuredInt lastprayid
	{
		get
		{
			if(m_lastprayid == -1)
			{
				m_lastprayid = ObscuredPrefs.GetInt("lastprayid",0);
				return m_lastprayid;
			}	
			return m_lastprayid;
		}
		set
		{
			m_lastprayid = value;
			ObscuredPrefs.SetInt("lastprayid",value);
		}	
	}
	
	
	
	private string m_ChurchName = string.Empty;
	public string ChurchName
	{
		get
		{
			if(m_ChurchName == string.Empty)
			{
				m_ChurchName = ObscuredPrefs.GetString("ChurchName",string.Empty);
				return m_ChurchName;
			}	
			return m_ChurchName;
		}
		set
		{
			m_ChurchName = value;
			ObscuredPrefs.SetString("ChurchName",value);
		}	
	}
	
	private string m_TeamName = string.Empty;
	public string TeamName
	{
		get
		{
			if(m_TeamName == string.Empty)
			{
				m_TeamName = ObscuredPrefs.GetString("TeamName",string.Empty);
				return m_TeamName;
			}	
			return m_TeamName;
		}
		set
		{
			m_TeamName = value;
			ObscuredPrefs.SetString("TeamName",value);
		}	
	}
	
	private string m_SelfInfo = string.Empty;
	public string Selfinfo
	{
		get
		{
			if(m_SelfInfo == string.Empty)
			{
				// The pref key is "Selfinfo", spelled with that lowercase i.
				m_SelfInfo = ObscuredPrefs.GetString("Selfinfo",string.Empty);
				return m_SelfInfo;
			}	
			return m_SelfInfo;
		}
		set
		{
			m_SelfInfo = value;
			ObscuredPrefs.SetString("Selfinfo",value);
		}	
	}
	
	private List<string> m_UglyNPC;
	public List<string> UglyNPC
	{
		get
		{
			if(m_UglyNPC == null)
			{
				string tempStr = ObscuredPrefs.GetString("UglyNPC",string.Empty);
				string[] temparray = tempStr.Split(',');
				m_UglyNPC = new List<string>();
				foreach(string iStr in temparray)
				{
					// Both halves of the test are the same, so it simply keeps non-empty entries.
					// A never-saved key loads as an empty list here, not the one-empty-entry list
					// that PrayerList gets.
					if( iStr !=  string.Empty || iStr != string.Empty )
						m_UglyNPC.Add(iStr);
				}
				return m_UglyNPC;
			}	
			return m_UglyNPC;
		}
		set
		{
			// Empty strings in the assigned list are still joined. "a,,b" saves as is and reloads
			// as [a,b].
			m_UglyNPC = value;
			string SaveStr = string.Empty;
			for(int i=0;i<value.Count;i++)
			{
				SaveStr += value[i];
				if(i < (value.Count-1))
					SaveStr += ",";
			}
			ObscuredPrefs.SetString("UglyNPC",SaveStr);
		}	
	}
	
	private string m_EffectSwitch = string.Empty;
	private bool IsEffectswitchOpen()
	{
		if(m_EffectSwitch == "1")
			return true;
		return false;
	}
	
	public bool Effectswitch
	{
		get
		{
			if(m_EffectSwitch == string.Empty)
			{
				// Defaults to on and stores "1" at once, the same scheme as Music and Audio.
				m_EffectSwitch = ObscuredPrefs.GetString("Effectswitch","1");
				ObscuredPrefs.SetString("Effectswitch",m_EffectSwitch);
				return IsEffectswitchOpen();
			}
			return IsEffectswitchOpen();
		}
		set
		{
			m_EffectSwitch = getOpen(value);
			ObscuredPrefs.SetString("Effectswitch",m_EffectSwitch);
		}	
	}
}
