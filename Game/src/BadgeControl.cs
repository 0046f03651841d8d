/*
 * Runs the badge window. It compares the player's total spirit with the experience table to find
 * the single level that can be claimed next. It draws every badge icon as claimed, claimable or
 * locked, and scrolls the list to that level. Start wires all buttons to ButtonClick, builds the
 * UI with InitBadgeUI, then fills the rank counts. When CanGetBadge is set, the receive button
 * raises PlayerData's Medal, rebuilds the UI, refreshes the head, name and rank displays, and
 * closes the window. That button depends on state InitBadgeUI sets, so InitBadgeUI must run before
 * any click.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Game;

public class BadgeControl : MonoBehaviour
{
    public GameObject m_CloseUIBtn;
    public UILabel m_Info02PCTotalSpirit;
    public UILabel m_BadgeNeedSpirit;
    public UILabel m_BadgePCLevel;
    public List<GameObject> BadgeIconList;

    public GameObject m_ReceiveBtn;

    /// <summary>
    /// Level the player may claim next. It starts at 1 and stays 1 if no table entry is reached.
    /// InitBadgeUI later holds it to at most one above the current Medal.
    /// </summary>
    private int m_BadgeCanGetLevel = 1;
    private int m_TotalSpirit;
    private int m_NoweBadgeLevel;
    /// <summary>
    /// Set when a claimable icon has been drawn. The receive button only acts while it is true, and
    /// a claim clears it first.
    /// </summary>
    private bool CanGetBadge = false;

    /// <summary>
    /// Scroll x positions indexed by m_BadgeCanGetLevel - 1: ten entries, for levels 1 to 10, and
    /// the last two are equal.
    /// </summary>
    private List<int> m_BadgeLocation;

    /// <summary>
    /// Carries "a claimable icon exists" past the icon loop, because later icons in that loop
    /// switch the receive button off again.
    /// </summary>
    private bool m_InitReceiveShow = false;


    //捲動功能
    public GameObject BadgeScrollview;
    public MedalPeopleControl m_MedalPeopleControl;
    
    public UILabel[] BadgePeople;

    public static List<ExperienceTableStaticData> Experience = new List<ExperienceTableStaticData>();

    public BadgeControl()
    {
        m_BadgeLocation = new List<int>()
        {
           193,                   
           -196,                  
            -669,  
            -1132,                    
            -1541,                  
            -1972,                  
            -2402,                 
            -2840,  
            -3305,     
        -3305,                  
        };
    }
    
    void Start()
    {
        
        InitAllButton();
        
        InitBadgeUI();
        // Enables the collider and SpringPanel, then aims the panel at the claimable level's x.
        // Example: Medal 3 with enough spirit gives m_BadgeCanGetLevel 4, so index 3 and target x
        // -1132.
        BadgeScrollview.GetComponent<BoxCollider>().enabled = true;
        BadgeScrollview.GetComponent<SpringPanel>().enabled = true;
        BadgeScrollview.GetComponent<SpringPanel>().target = new Vector3(m_BadgeLocation[m_BadgeCanGetLevel - 1], 1348f, 0f);

       m_MedalPeopleControl.m_BadgeControl = this;

       getBadgePeople();
    }

    /// <summary>
    /// Hooks ButtonClick to the object's UIEventListener. A null object, or one without a listener,
    /// is skipped, so its clicks do nothing.
    /// </summary>
    void AddButtonListener(GameObject inButton)
    {
        if (inButton != null)
        {
            UIEventListener uiEventListener = inButton.GetComponent<UIEventListener>();
            if (uiEventListener != null)
            {
                uiEventListener.onClick += ButtonClick;
            }
        }
    }
    
    public void InitAllButton()
    {
       AddButtonListener(m_CloseUIBtn);
       AddButtonListener(m_ReceiveBtn);

       // Every badge icon shares ButtonClick, which tells them apart by object name.
       for (int i = 0; i < BadgeIconList.Count; i++)
       {
           AddButtonListener(BadgeIconList[i]);
       }
    }

    /// <summary>
    /// Draws one icon in a state and also shows or hides the shared receive button, so the last
    /// icon drawn decides the button unless the caller sets it again. Each icon needs children
    /// named Bg and Gem light. Claimed stops the Bg colour tween and resets it to white; claimable
    /// starts the tween and the light; locked hides Bg.
    /// </summary>
    void BadgeStage(int inState,GameObject inobject) //0 為已經領取 1 可以領取 2 還不能領取
    {
        if (inState == 0)
        {
            m_ReceiveBtn.SetActive(false);
            inobject.transform.FindChild("Bg").gameObject.SetActive(true);
            inobject.transform.FindChild("Bg").gameObject.GetComponent<TweenColor>().enabled = false;
            inobject.transform.FindChild("Gem light").gameObject.SetActive(false);
            inobject.transform.FindChild("Bg").gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        }
        else if (inState == 1)
        {
            m_ReceiveBtn.SetActive(true);
            inobject.transform.FindChild("Bg").gameObject.SetActive(true);
            inobject.transform.FindChild("Bg").gameObject.GetComponent<TweenColor>().enabled = true;
            inobject.transform.FindChild("Gem light").gameObject.SetActive(true);
        }
        else if(inState == 2)
        {
            m_ReceiveBtn.SetActive(false);
            inobject.transform.FindChild("Bg").gameObject.SetActive(false);
        }
    }

    public void InitBadgeUI()
    {
        m_TotalSpirit = (int)PlayerData.s_PlayerData.TotalSpirit;
        m_NoweBadgeLevel = (int)PlayerData.s_PlayerData.Medal;

        m_Info02PCTotalSpirit.text = m_TotalSpirit.ToString();

        // Keeps the last key, in the map's enumeration order, whose TotalSpiritAmount the total
        // reaches. Example: amounts 0, 100 and 300 for keys 1 to 3 and a total of 150 give 2 when
        // the keys come in ascending order.
        foreach (int _key in ExperienceTableStaticData.s_ExperienceTableMap.Keys)
        {
            if (m_TotalSpirit >= ExperienceTableStaticData.s_ExperienceTableMap[_key].TotalSpiritAmount)
            {
                m_BadgeCanGetLevel = _key;
            }
        }

        // Only one level can be claimed at a time. With Medal 3 and spirit enough for level 6 this
        // yields 4; if spirit reaches no level above Medal, the value equals Medal and nothing is
        // claimable.
        if (m_BadgeCanGetLevel > m_NoweBadgeLevel)
        {
            m_BadgeCanGetLevel = m_NoweBadgeLevel + 1;
        }
        else
        {
            m_BadgeCanGetLevel = m_NoweBadgeLevel;
        }
        
        // Below level 10 the labels show the requirement of the entry keyed Medal + 1. At 10 or
        // above they show the entry keyed by Medal itself.
        if(m_NoweBadgeLevel < 10) 
        {  
            m_BadgePCLevel.text = ExperienceTableStaticData.s_ExperienceTableMap[m_NoweBadgeLevel + 1].Level.ToString();
            m_BadgeNeedSpirit.text = ExperienceTableStaticData.s_ExperienceTableMap[m_NoweBadgeLevel + 1].TotalSpiritAmount.ToString();
        }
        else
        {
            m_BadgePCLevel.text = ExperienceTableStaticData.s_ExperienceTableMap[m_NoweBadgeLevel].Level.ToString();
            m_BadgeNeedSpirit.text = ExperienceTableStaticData.s_ExperienceTableMap[m_NoweBadgeLevel].TotalSpiritAmount.ToString();
        }

        // Icon i stands for level i + 1. Example: Medal 3 with claimable level 4 draws icons 0 to
        // 2 as claimed, icon 3 as claimable and the rest as locked.
        for (int i = 0; i < BadgeIconList.Count; i++)
        {
            if (i <= m_NoweBadgeLevel-1)
            {
                BadgeStage(0,BadgeIconList[i]);
            }
            else if (i == m_BadgeCanGetLevel-1 & m_BadgeCanGetLevel > m_NoweBadgeLevel)
            {
                BadgeStage(1,BadgeIconList[i]);
                m_InitReceiveShow = true;
            }
            else
            {
                BadgeStage(2, BadgeIconList[i]);
            }
        }

        // Turns the receive button back on after the loop and arms CanGetBadge. The flag is then
        // reset so the next rebuild starts clean.
        if (m_InitReceiveShow)
        {
            m_ReceiveBtn.SetActive(true);
            CanGetBadge = true;
            m_InitReceiveShow = false;
            Debug.Log("morgan=====11111111111111111111111");
        }
    }

    /// <summary>
    /// Handles both icon taps and the receive button. The two checks below are independent, and the
    /// clicked object's name decides which one applies.
    /// </summary>
    public void ButtonClick(GameObject inSource)
    {
        for (int i = 0; i < BadgeIconList.Count; i++)
        {
            // Shows the tapped icon's requirement from table key i + 1 and redraws that icon.
            // Tapping the claimable icon also arms CanGetBadge.
            if (inSource.transform.name == BadgeIconList[i].name)
            {
                m_BadgePCLevel.text = ExperienceTableStaticData.s_ExperienceTableMap[i+1].Level.ToString();
                m_BadgeNeedSpirit.text = ExperienceTableStaticData.s_ExperienceTableMap[i + 1].TotalSpiritAmount.ToString();

                if (i <= m_NoweBadgeLevel - 1)
                {
                    BadgeStage(0,BadgeIconList[i]);
                }
                else if (i <= m_BadgeCanGetLevel - 1 & m_BadgeCanGetLevel > m_NoweBadgeLevel)
                {
                    BadgeStage(1, BadgeIconList[i]);
                    CanGetBadge = true;
                }
                else
                {
                    BadgeStage(2, BadgeIconList[i]);
                }
            }
        }

        // Claims only when the receive button is tapped, CanGetBadge is armed and the level is at
        // most 10. CanGetBadge is cleared first, then Medal is written, and InitBadgeUI redraws
        // with the new Medal before the other displays are refreshed.
        if (inSource.transform.name == "BtnReviceBadge" && CanGetBadge && m_BadgeCanGetLevel <= 10)
        {
            CanGetBadge = false;
            PlayerData.s_PlayerData.Medal = m_BadgeCanGetLevel;
            InitBadgeUI();

            // Copies the scene object named Level plus the new Medal under AnchorCenter. The
            // message callback then animates that copy and destroys it.
            GameObject MedalName = NGUITools.AddChild(GameObject.Find("AnchorCenter"), GameObject.Find("Level" + PlayerData.s_PlayerData.Medal));
            UIMsgControl.s_UIMsgControl.setMsg("210112", false, (obj) => OnLeavelUp(MedalName));

            RoleHeadControl m_role = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
            m_role.InitSpiritBar();
            m_role.InitBadge();

            PlayerName m_playName = FindObjectOfType(typeof(PlayerName)) as PlayerName;
            m_playName.InitBadge();

            m_MedalPeopleControl.getMedalRank();

            // The window is destroyed last, after all the refresh calls.
            BtnClose();
        }
    }

    //==============================================
    /// <summary>
    /// 升級UI1初始出現
    /// </summary>
    /// <param name="MedalName"></param>
    void OnLeavelUp(GameObject MedalName)
    {
        // Plays the level-up sound and starts the copy's scale tween, so the copy must carry a
        // TweenScale. The copy is destroyed once the tween finishes.
        SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Leavel_Up);
        TweenScale twsc = MedalName.GetComponent<TweenScale>();
        twsc.enabled = true;
        twsc.AddOnFinished(delegate() { Destroy(MedalName); });
    }

    public void SetNotification()
    {
        // Sends the player's name with type 1 and the current Medal, with no reply handler.
        PSetNotification info = new PSetNotification();
        info.nickname = PlayerData.s_PlayerData.Name;
        info.type = 1;
        info.value = (int)PlayerData.s_PlayerData.Medal;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SetNotification, info, null, true);
    }

    public void BtnClose()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);

        Destroy(this.gameObject);
    }

    public String BadgeBg(String BadgeName)
    {
        ///Lv. 1 普通初学者
        if (BadgeName == "Gem_LV1")
        {
            return "Medal_LV1";
        }
        ///Lv. 2 进阶修行者
        if (BadgeName == "Gem_LV2")
        {
            return "Medal_LV2";
        }
        ///Lv. 3 信徒
        if (BadgeName == "Gem_LV3")
        {
            return "Medal_LV3";
        }
        ///Lv. 4 虔诚信徒
        if (BadgeName == "Gem_LV4")
        {
            return "Medal_LV4";
        }
       ///Lv. 5 信仰勇士
        if (BadgeName == "Gem_LV5")
        {
            return "Medal_LV5";
        }
        ///Lv. 6 圣殿卫士
        if (BadgeName == "Gem_LV6")
        {
            return "Medal_LV6";
        }
        ///Lv. 7 圣徒
        if (BadgeName == "Gem_LV7")
        {
            return "Medal_LV7";
        }
        ///Lv. 8 资深恒爱牧羊人
        if (BadgeName == "Gem_LV8")
        {
            return "Medal_LV8";
        }
        ///Lv. 9 恒爱牧羊人
        if (BadgeName == "Gem_LV9")
        {
            return "Medal_LV9";
        }
        ///Lv. 10 资深恒爱牧羊人
        if (BadgeName == "Gem_LV10")
        {
            return "Medal_LV10";
        }
        // Any name other than Gem_LV1 to Gem_LV10 falls back to Medal_LV1.
        return "Medal_LV1";
    }

    public void getBadgePeople()
    {
        m_MedalPeopleControl.m_BadgeControl = this;
        if (m_MedalPeopleControl != null)
        {
            
            // Counts above 1,000,000 are capped at 999999 in the shared array and shown with a
            // plus sign. Example: 1,250,000 shows as 999999+, while exactly 1,000,000 is shown
            // unchanged. BadgePeople needs at least as many labels as there are counts.
            for (int i = 0; i < m_MedalPeopleControl.MedalRankcount.Length; i++)
            {
                if (m_MedalPeopleControl.MedalRankcount[i] > 1000000)
                {
                    m_MedalPeopleControl.MedalRankcount[i] = 999999;
                    BadgePeople[i].text = m_MedalPeopleControl.MedalRankcount[i] + "+";
                }
                else
                {
                    BadgePeople[i].text = (m_MedalPeopleControl.MedalRankcount[i]).ToString();
                }
            }
        }
    }
}
