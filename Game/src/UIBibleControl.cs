/*
 * Shows scripture pages and pastor readings in a church window that this component creates the
 * first time it is needed. OnOldBible and OnNewBible restore the saved volume and page from
 * PlayerData. When no volume is saved they pick one at random, and they fill the matching list
 * from the static table through GetBible before showing the current page. The page counter is
 * advanced by the church window's reward button, which reads OldBiblebool and NewBiblebool. Once
 * the last page of a volume has been shown, the list and the saved volume and page are reset, so
 * the next open starts a new random volume.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Game;
using UnityEngine;

public class UIBibleControl : MonoBehaviour
{
    public UIChurch m_UIChurch;

    public int m_OldBibleVolume;

    public int m_OldBibleNum=0;

    public int m_NewBibleVolume;

    public int m_NewBibleNum=0;
    private UILabel Bibletext;
    public bool OldBiblebool;
    public bool NewBiblebool;
    public UILabel BibleMain;
    public UILabel BibleContentTitle;
    public UILabel BibleTitle;

    private List<BibleTableStaticData> OldBibleList = new List<BibleTableStaticData>();
    private List<BibleTableStaticData> NewBibleList = new List<BibleTableStaticData>();
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Creates the window only once, under the object named AnchorCenter, and links it back to this
    /// component. The labels written by every open method come from that window, so each open
    /// method calls this first.
    /// </summary>
    void OnLoadResourcesUI()
    {
        if (m_UIChurch == null)
        {
            m_UIChurch = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Church/UIBibleverse") as GameObject).GetComponent<UIChurch>();
            m_UIChurch.m_thisParent = this;
            Bibletext = m_UIChurch.m_Label_Bible;
            BibleMain = m_UIChurch.m_Label_Main;
            BibleTitle = m_UIChurch.m_TitleLabel;
        }
    }
    //取得聖經
    public void GetBible(int BibleType, int RandomVolume)
    {
        // Appends each table row whose type (1 or 5) and volume match, without clearing the list
        // first. Pages are later read by index, so their order is the order in which the map
        // yields its keys; any other type adds nothing.
        foreach (var bible in BibleTableStaticData.s_BibleTableMap.Keys)
        {
            if (BibleType == 1)
            {
                if (BibleTableStaticData.s_BibleTableMap[bible].Type == 1 &&
                    BibleTableStaticData.s_BibleTableMap[bible].Volume == RandomVolume)
                {
                    OldBibleList.Add(BibleTableStaticData.s_BibleTableMap[bible]);
                }
            }
            else if (BibleType == 5)
            {
                if (BibleTableStaticData.s_BibleTableMap[bible].Type == 5 &&
                    BibleTableStaticData.s_BibleTableMap[bible].Volume == RandomVolume)
                {
                    NewBibleList.Add(BibleTableStaticData.s_BibleTableMap[bible]);
                }
                
            }
        }
    }

	//開舊約
    public void OnOldBible()
    {
        OnLoadResourcesUI();
		Player_Move.OpenUI = false;
		Player_Move.UIName = string.Empty;
        BibleMain.text = Localization.Get("203007");
        // Marks an old-testament page as on screen; UIChurch.BtnReward reads this to advance
        // OldBiblePage.
        OldBiblebool = true;
        m_OldBibleVolume = PlayerData.s_PlayerData.OldBibleVolume;
        m_OldBibleNum = PlayerData.s_PlayerData.OldBiblePage;
        // A saved volume of 0 means none is in progress. The int overload of Random.Range excludes
        // its upper bound, so with a highest volume of 39, BibleVolumeMax returns 40 and the pick
        // falls in 1..39.
        if (m_OldBibleVolume == 0)
        {
            int RandomVolume = UnityEngine.Random.Range(1, BibleVolumeMax("Old"));
            GetBible(1, RandomVolume);
            PlayerData.s_PlayerData.OldBibleVolume = RandomVolume;
        }
        else if (OldBibleList.Count == 0 && m_OldBibleVolume != 0)
        {
            GetBible(1, m_OldBibleVolume);
        }
        
        // The title comes from the first row and the text from the row at the saved page; with
        // five rows and page 2, the third row is shown.
        BibleTitle.text = Localization.Get(OldBibleList[0].VolumeNameID.ToString());
        Bibletext.text = LocalizationBible.Get(OldBibleList[m_OldBibleNum].ContentID.ToString());
		
		// After the last page is shown (index Count-1, e.g. 4 of 5), everything resets to 0 and is
		// saved, and the flag is cleared so the reward button does not advance past the end.
		if(m_OldBibleNum >= OldBibleList.Count-1)
        {
			OldBibleList.Clear();
            m_OldBibleNum = 0;
            PlayerData.s_PlayerData.OldBiblePage = m_OldBibleNum;
            m_OldBibleVolume = 0;
            PlayerData.s_PlayerData.OldBibleVolume = m_OldBibleVolume;
            OldBiblebool = false;
        }
            
    }

	//開新約
    public void OnNewBible()
    {
        // Same flow as OnOldBible, but for type 5 rows and the NewBible fields of PlayerData.
        OnLoadResourcesUI();
        BibleMain.text = Localization.Get("203008");
        NewBiblebool = true;
        m_NewBibleVolume = PlayerData.s_PlayerData.NewBibleVolume;
        m_NewBibleNum = PlayerData.s_PlayerData.NewBiblePage;
        if (m_NewBibleVolume == 0)
        {
            int RandomVolume = UnityEngine.Random.Range(1, BibleVolumeMax("New"));
            GetBible(5, RandomVolume);
            PlayerData.s_PlayerData.NewBibleVolume = RandomVolume;
        }
        else if (NewBibleList.Count == 0 && m_NewBibleVolume != 0)
        {
            GetBible(5, m_NewBibleVolume);
        }
        
        BibleTitle.text = Localization.Get(NewBibleList[0].VolumeNameID.ToString());
        Bibletext.text = LocalizationBible.Get(NewBibleList[m_NewBibleNum].ContentID.ToString());
		
		if(m_NewBibleNum >= NewBibleList.Count-1)
        {
			NewBibleList.Clear();
            m_NewBibleNum = 0;
            PlayerData.s_PlayerData.NewBiblePage = m_NewBibleNum;
            m_NewBibleVolume = 0;
            PlayerData.s_PlayerData.NewBibleVolume = m_NewBibleVolume;
            NewBiblebool = false;
        }
	}

	//開靈訓
    public void OnSpirit()
    {
        OnLoadResourcesUI();
        // Player_Move.UIName names the pastor object clicked. Setting PastorClick here, before a
        // just-created window's Start runs, keeps its reward button visible and lets close or
        // reward restore the pastor.
        m_UIChurch.PastorName(Player_Move.UIName);
        m_UIChurch.PastorClick = true;
        BibleMain.text = Localization.Get("203004");
        // The int Range excludes 405, so IDs run 1..404 and the content keys run 103001..103404.
        int iBooksID = UnityEngine.Random.Range(1, 405);
        BibleTitle.text = Localization.Get("203005");
        Bibletext.text = LocalizationBible.Get((103000 + iBooksID).ToString());
    }

    /// <summary>
    /// Returns the highest Volume among rows of type 1 for "Old" or type 5 for "New", plus one, as
    /// an exclusive upper bound for Random.Range. An empty table or any other string returns 1.
    /// </summary>
    public int BibleVolumeMax(string Bible)
    {
        int Max = 0;
        foreach (var bible in BibleTableStaticData.s_BibleTableMap.Keys)
        {
            if (Bible == "Old")
            {
                if (BibleTableStaticData.s_BibleTableMap[bible].Type == 1)
                {
                    if (Max < BibleTableStaticData.s_BibleTableMap[bible].Volume)
                    {
                        Max = BibleTableStaticData.s_BibleTableMap[bible].Volume;
                    }
                }
            }
            else if (Bible == "New")
            {
                if (BibleTableStaticData.s_BibleTableMap[bible].Type == 5)
                {
                    if (Max < BibleTableStaticData.s_BibleTableMap[bible].Volume)
                    {
                        Max = BibleTableStaticData.s_BibleTableMap[bible].Volume;
                    }
                }
            }
        }

        return Max + 1;
    }
}
