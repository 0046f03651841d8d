/*
 * Loads the game's text tables and hands each one to its parser class. Outside the Windows or
 * macOS editor, the text comes from StaticData.assetBundle obtained through DownloadManager,
 * falling back to Resources/Txt when that bundle is null. In the editor it always comes from
 * Resources/Txt. Awake parses every table once per run, guarded by a static flag, and Start
 * reloads the Localization and Bible CSVs from the bundle. The Version text is also compared with
 * the copy under Resources, and a mismatch raises a message that opens the store page and quits.
 */
using UnityEngine;
using Assets.Project.Script.Util;
using System;

namespace Game
{
	/// <summary>
	// 讀取靜態檔管理器方法 
	/// </summary>
	public class StaticDataManage : MonoBehaviour
	{
		/// <summary>
		/// 初始化靜態檔管理器
		/// <summary>
		private StaticDataManage ()
		{
			s_StaticDataManage = this;
		}
		
		/// <summary>
		/// Points at the latest constructed instance: the constructor assigns itself here, so an
		/// instance the engine creates later replaces the one made by this initializer.
		/// </summary>
		public static StaticDataManage s_StaticDataManage = new StaticDataManage ();
		
		/// <summary>
		/// /是否初始化過監聽
		/// </summary>
		static bool IsInitAllStaticData = false;
		
		/// <summary>
		/// 監聽啟動監聽
		/// </summary>
		void Awake ()
		{
			InitAllStaticData ();
		}

		/// <summary>
		/// 判斷載入Localization
		/// </summary>
		void Start()
		{
			OnReLoadLocalization();
		}

		/// <summary>
		/// 是否處於編輯狀態
		/// </summary>
		bool IsEditor()
		{
			// Only the Windows and macOS editors count; every other platform, player builds
			// included, takes the bundle path.
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 重新讀取Localization
		/// </summary>
		void OnReLoadLocalization()
		{
			if(!IsEditor())
			{
				WWW www = DownloadManager.Instance.GetWWW("StaticData.assetBundle");
				AssetBundle item = www.assetBundle;
				
				if(item != null)
				{
					// Both assets must be present in the bundle; a missing one makes the as-cast
					// null and the .bytes access throws.
					Localization.LoadCSV((item.LoadAsset("Localization.txt") as TextAsset).bytes, false);
					LocalizationBible.LoadCSV((item.LoadAsset("Bible.txt") as TextAsset).bytes);
				}
			}
		}
		
		/// <summary>
		/// InName Assets裡文字檔名稱 InCallback回傳訊息
		/// </summary>
		void OnLoadAssetsText (string InName, System.Action < string > InCallback)
		{
			if(!IsEditor())
			{
				WWW www = DownloadManager.Instance.GetWWW("StaticData.assetBundle");
				AssetBundle item = www.assetBundle;
				
				if(item != null)
				{
					// Once the bundle loads there is no per-file fallback: a name missing from the
					// bundle gives null here instead of reaching Resources.
					InCallback((item.LoadAsset(InName + ".txt") as TextAsset).text);
				}
				else
				{
					InCallback(OnLoadResources(InName));
				}
			}
			else
			{
				InCallback(OnLoadResources(InName)); 
			}
		}
		
		/// <summary>
		/// 開啟本機檔案
		/// </summary>
		string OnLoadResources(string InName)
		{
			// A missing resource yields the empty string, which every callback in
			// InitAllStaticData skips, leaving that table unparsed.
			TextAsset _TextAsset = (TextAsset)Resources.Load ("Txt/" + InName);
			
			if (_TextAsset != null)
			{
				return _TextAsset.text;
			}
			else
			{
				return string.Empty;
			}
		}
		
		public void InitAllStaticData ()
		{
			if (IsInitAllStaticData)
				return ;
			
			// OnLoadAssetsText invokes its callback before returning, so each table is parsed in
			// the order listed here.
			OnLoadAssetsText ("ChurchSettingTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					ChurchSettingStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("DropTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					DropTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("ExperienceTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					ExperienceTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("FilterTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					FilterTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("NameFilterTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					NameFilterTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("PastorTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					PastorTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("ItemTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					ItemTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("StoreTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					StoreTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("QuestSettingTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					QuestSettingTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("BibleTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					BibleTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("ChangeModelTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					ChangeModelTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("LoadSenceTable", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					LoadSenceTableStaticData.InitStaticData (_str);
				}
			});
			OnLoadAssetsText ("Version", (string _str) =>
			{
				if (!string.IsNullOrEmpty (_str))
				{
					VersionStaticData.InitStaticData (_str);
					SetVersionNum (_str);
					// Only in the Login scene, which must contain an object named Version carrying
					// a UILabel.
					if (Application.loadedLevelName == "Login")
						GameObject.Find ("Version").GetComponent<UILabel>().text = "2.0.3";
				}
			});
			// Reached only after every callback has run; an exception from any parser leaves the
			// flag false, so the next Awake tries again.
			IsInitAllStaticData = true;
		}

		public string SetVersionNum(string _str)
		{
			TextAsset _TextAsset = (TextAsset)Resources.Load ("Txt/Version");
			// Trimming ignores surrounding whitespace, so bundle text "x\n" matches a Resources
			// copy "x". Resources/Txt/Version must exist, or .text on the null asset throws.
			if (_str.Trim() != _TextAsset.text.Trim())
			{
				// The callback's bool argument is ignored; confirming opens the store location
				// page under HttpConfig.apiURL and quits the application.
				UIMsgControl.s_UIMsgControl.setMsg("210127", false, (bool obj) =>
				{
					Application.OpenURL(HttpConfig.apiURL + "system/store_location_android.php");
					Application.Quit();
				}, true);
			}

			return _str;
		}
	}
}
