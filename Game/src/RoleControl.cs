/*
 * Runs the character panel: it shows the player's stats from PlayerData.s_PlayerData, previews and
 * buys outfit models, shows the badge track and the badge-effect toggle, and fills per-stage
 * counts from MedalPeopleControl. All registered buttons route to one OnClick handler. It tells
 * them apart by reference, by membership in ModelLabelList, or by GameObject name. A purchase
 * writes the new spirit, model and change count back to PlayerData, refreshes SceneChurch and
 * RoleHeadControl, and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleControl : MonoBehaviour
{
    /// <summary>
    /// 关閉按鈕
    /// </summary>
    public GameObject m_CloseUIBtn;

    /// <summary>
    /// 等級
    /// </summary>
    public UILabel m_PCLevel;
    /// <summary>
    /// 玩家名
    /// </summary>
    public UILabel m_PCName;
    /// <summary>
    /// 現在靈魂數量
    /// </summary>
    public UILabel m_Info02PCNowSpirit;
    /// <summary>
    /// 總靈魂數量
    /// </summary>
    public UILabel m_Info02PCTotalSpirit;
    /// <summary>
    /// 祈禱次數
    /// </summary>
    public UILabel m_PrayerCount;
    /// <summary>
    /// 升級所需要的靈魂數量
    /// </summary>
    public UILabel m_BadgeNeedSpirit;
    /// <summary>
    /// 頭銜等級
    /// </summary>
    public UILabel m_BadgePCLevel;
    /// <summary>
    /// 頭銜圖示List值
    /// </summary>
    public List<GameObject> BadgeIconList;

    /// <summary>
    /// 領取按鈕
    /// </summary>
    public GameObject m_ReceiveBtn;
    /// <summary>
    /// 可以領取的等級
    /// </summary>
    private int m_BadgeCanGetLevel = 1;
    /// <summary>
    /// 目前總靈魂數量
    /// </summary>
    private int m_TotalSpirit;
    /// <summary>
    /// 目前玩家等級
    /// </summary>
    private int m_NoweBadgeLevel;
    /// <summary>
    /// 可以領取的獎章
    /// </summary>
    private bool CanGetBadge;
    /// <summary>
    /// 現在獎章名稱
    /// </summary>
    public UILabel m_BadgeName;
    /// <summary>
    /// 頭銜特效
    /// </summary>
    public GameObject BadgeEffectButton;
    /// <summary>
    /// 頭銜陳設開
    /// </summary>
    public GameObject BadgeEffectButtonOpen;
    /// <summary>
    /// 頭銜陳設關
    /// </summary>
    public GameObject BadgeEffectButtonClose;
    public bool BadgeBool;

    /// <summary>
    /// 換造型的UI
    /// </summary>
    public GameObject ChangeModelUI;
    /// <summary>
    /// 選擇造型的List
    /// </summary>
    public List<GameObject> ModelList;
    /// <summary>
    /// 造型介紹
    /// </summary>
    public UILabel m_ModelInfo;
    /// <summary>
    /// 換造型要的價錢
    /// </summary>
    public UILabel m_PriceLabel;
    /// <summary>
    /// 變更造型按鈕
    /// </summary>
    public GameObject m_ChangeModelBtn;
    /// <summary>
    /// 造型選擇按鈕
    /// </summary>
    public List<GameObject> ModelLabelList;
    /// <summary>
    /// 目前使用的Model名稱
    /// </summary>
    private string m_NowModelName = string.Empty;
    /// <summary>
    /// 換造型的訊息
    /// </summary>
    private List<string> m_info = new List<string>() { "207002", "207004", "207006", "207008", "207010" };
    /// <summary>
    /// 目前換造型的次數
    /// </summary>
    private int m_NowChangeModelCount;
    /// <summary>
    /// 換造型需要的價錢
    /// </summary>
    private int m_ChangeModelNeedPrice;
    /// <summary>
    /// 目前玩家的靈魂數量
    /// </summary>
    private int m_NowSpirit;
    /// <summary>
    /// 選擇的造型
    /// </summary>
    private int m_SelectModel;
    /// <summary>
    /// 目前造型的動作
    /// </summary>
    private Animation m_NowmodelPlayerMotion;
    /// <summary>
    /// 排行榜
    /// </summary>
    public MedalPeopleControl m_MedalPeopleControl;
    /// <summary>
    /// 各階段排行榜人數
    /// </summary>
    public UILabel[] BadgePeople;

    public static List<Game.ExperienceTableStaticData> Experience = new List<Game.ExperienceTableStaticData>();
    public static List<Game.ChangeModelTableStaticData> ChangeModelCount = new List<Game.ChangeModelTableStaticData>();

    void Start()
    {
        // Order matters here. InitPlayerData sets m_NowmodelPlayerMotion, which the layer settings
        // below and OnStartAnimation read. It is set only if a ModelList entry is named after
        // PlayerData's UseModel.
        InitAllButton();
        InitPlayerData();
        StartCoroutine("OnStartAnimation");
        SettingBadge();
        m_NowmodelPlayerMotion["idle"].layer = 0;
        m_NowmodelPlayerMotion["idle1"].layer = 1;
        getBadgePeople();
    }
    void Update()
    {

    }
    private void AddButtonListener(GameObject inButton)
    {
        if (inButton != null)
        {
            // Only objects that already carry a UIEventListener get registered. Null objects and
            // objects without the component are skipped without notice.
            UIEventListener BtnClickHandle = inButton.GetComponent<UIEventListener>();

            if (BtnClickHandle != null)
            {
                BtnClickHandle.onClick += OnClick;
            }
        }

    }
    /// <summary>
    /// 將按鈕註冊
    /// </summary>
    public void InitAllButton()
    {
        AddButtonListener(m_CloseUIBtn);
        AddButtonListener(m_ChangeModelBtn);
        AddButtonListener(m_ReceiveBtn);
        AddButtonListener(BadgeEffectButtonOpen);
        AddButtonListener(BadgeEffectButtonClose);
        for (int i = 0; i < ModelLabelList.Count; i++)
			AddButtonListener(ModelLabelList[i]);
        for (int i = 0; i < BadgeIconList.Count; i++)
			AddButtonListener(BadgeIconList[i]);
    }
    /// <summary>
    /// 將現在玩家的數值資料初始化
    /// </summary>
    public void InitPlayerData()
    {
        m_PCLevel.text = PlayerData.s_PlayerData.Duty.ToString();
        m_PCName.text = PlayerData.s_PlayerData.Name;
        m_Info02PCNowSpirit.text = PlayerData.s_PlayerData.Spirit.ToString();
        m_Info02PCTotalSpirit.text = PlayerData.s_PlayerData.TotalSpirit.ToString();
        m_PrayerCount.text = PlayerData.s_PlayerData.PrayerCount.ToString();
        m_NowModelName = PlayerData.s_PlayerData.UseModel.ToString();

        for (int i = 0; i < ModelList.Count; i++)
        {
            // Models are matched by GameObject name against UseModel's text, e.g. UseModel 2
            // selects the entry named "2"; every other entry is hidden.
            if (ModelList[i].name == m_NowModelName)
            {
                ModelList[i].SetActive(true);
                m_NowmodelPlayerMotion = ModelList[i].transform.GetComponentInChildren<Animation>();
                // idle1 runs on layer 1 above idle on layer 0, so the cross-fade to idle1 plays
                // over the base idle.
                m_NowmodelPlayerMotion["idle"].layer = 0;
                m_NowmodelPlayerMotion["idle1"].layer = 1;
                m_NowmodelPlayerMotion.CrossFade("idle1", 0.3f);
            }
            else
            {
                ModelList[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 初始化換造型數值
    /// </summary>
    public void InitPlayerModelInfo()
    {
        m_NowChangeModelCount = (int)PlayerData.s_PlayerData.ChangeModelCount;//目前換造型次數
        //依找換造型的次數比對出下一次換造型的價格
        foreach (int key in Game.ChangeModelTableStaticData.s_ChangeModelTableMap.Keys)
        {
            // Each entry whose ChangeCount does not exceed the current count overwrites the price,
            // so the last match in enumeration order wins. With entries {0: 100, 3: 200} and 4
            // changes, the price is 200. With no match, the price keeps its earlier value, which
            // starts at 0.
            if (m_NowChangeModelCount >= Game.ChangeModelTableStaticData.s_ChangeModelTableMap[key].ChangeCount)
            {
                m_ChangeModelNeedPrice = Game.ChangeModelTableStaticData.s_ChangeModelTableMap[key].Price;
            }
        }
        m_PriceLabel.text = m_ChangeModelNeedPrice.ToString();
        //目前穿戴的造型
        for (int i = 0; i < ModelList.Count; i++)
        {
            // UseModel is 1-based while the lists are 0-based, so UseModel 1 selects index 0.
            // m_info holds five keys, so an index past 4 is out of range.
            if (i == (int)PlayerData.s_PlayerData.UseModel - 1)
            {
                m_SelectModel = i;
                m_ModelInfo.text = Localization.Get(m_info[i]);
                ModelList[i].SetActive(true);
                ModelLabelList[i].transform.FindChild("Checkmark").gameObject.SetActive(true);
            }
            else
            {
                ModelList[i].SetActive(false);
                ModelLabelList[i].transform.FindChild("Checkmark").gameObject.SetActive(false);
            }
        }
        //目前靈魂數量
        m_NowSpirit = (int)PlayerData.s_PlayerData.Spirit;
        //目前價錢
        if (m_NowSpirit >= m_ChangeModelNeedPrice)
        {
            // The buy button appears only when the spirit on hand covers the price computed above.
            m_ChangeModelBtn.SetActive(true);
        }
        else
        {
            m_ChangeModelBtn.SetActive(false);
        }
        //目前頭銜
        m_BadgeName.text = Localization.Get((201063 + (int)PlayerData.s_PlayerData.Medal).ToString());
        // The badge-name key is 201063 plus Medal, e.g. Medal 2 reads key "201065". The effect
        // button is shown only at Medal 10.
        if ((int)PlayerData.s_PlayerData.Medal == 10)
        {
            BadgeEffectButton.SetActive(true);
        }
        else
        {
            BadgeEffectButton.SetActive(false);
        }
    }
    /// <summary>
    /// 頭銜的三個狀態
    /// </summary>
    /// <param name="inState"></param>
    /// <param name="inobject"></param>
    private void BadgeStage(int inState, GameObject inobject)
    {
        // State 0 marks an earned badge with a still, fully opaque white background. State 1 marks
        // the claimable badge with its pulsing alpha tween. State 2 hides the background. Every
        // call writes m_ReceiveBtn's visibility, so the last icon processed in InitBadgeUI decides
        // it.
        if (inState == 0)
        {
            m_ReceiveBtn.SetActive(false);
            inobject.transform.FindChild("Bg").gameObject.SetActive(true);
            inobject.transform.FindChild("Bg").gameObject.GetComponent<TweenAlpha>().enabled = false;
            inobject.transform.FindChild("Bg").gameObject.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        else if (inState == 1)
        {
            m_ReceiveBtn.SetActive(true);
            m_ReceiveBtn.transform.FindChild("Label").gameObject.SetActive(true);
            m_ReceiveBtn.transform.FindChild("LabelOK").gameObject.SetActive(false);
            inobject.transform.FindChild("Bg").gameObject.SetActive(true);
            inobject.transform.FindChild("Bg").gameObject.GetComponent<TweenAlpha>().enabled = true;

        }
        else if (inState == 2)
        {
            m_ReceiveBtn.SetActive(m_BadgeCanGetLevel > m_NoweBadgeLevel);
            inobject.transform.FindChild("Bg").gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// 初始化Badge的所有數值
    /// </summary>
    public void InitBadgeUI()
    {
        m_TotalSpirit = (int)PlayerData.s_PlayerData.TotalSpirit;
        m_NoweBadgeLevel = (int)PlayerData.s_PlayerData.Medal;
        //依找靈魂數量比對現在職位可拿到的獎章
        foreach (int key in Game.ExperienceTableStaticData.s_ExperienceTableMap.Keys)
        {
            // m_BadgeCanGetLevel ends as the key of the last entry, in enumeration order, whose
            // TotalSpiritAmount the player's total reaches.
            if (m_TotalSpirit >= Game.ExperienceTableStaticData.s_ExperienceTableMap[key].TotalSpiritAmount)
            {
                m_BadgeCanGetLevel = key;
            }
            //找目前職位
            if (m_NoweBadgeLevel == Game.ExperienceTableStaticData.s_ExperienceTableMap[key].Level)
            {
                // The level and required-spirit labels come from the entry whose Level equals the
                // current medal. With no such entry, they keep their old text.
                m_BadgePCLevel.text = Game.ExperienceTableStaticData.s_ExperienceTableMap[key].Level.ToString();
                m_BadgeNeedSpirit.text = Game.ExperienceTableStaticData.s_ExperienceTableMap[key].TotalSpiritAmount.ToString();
            }
        }
        
        //看有沒有升級
        if (m_BadgeCanGetLevel > m_NoweBadgeLevel)
        {
            // Only one step can be claimed at a time: a total that reaches level 5 with Medal 2
            // still yields 3.
            m_BadgeCanGetLevel = m_NoweBadgeLevel + 1;
        }
        else
        {
            m_BadgeCanGetLevel = m_NoweBadgeLevel;
        }
        //總共有10階段使用的狀態列表
        for (int i = 0; i < BadgeIconList.Count; i++)
        {
            // With Medal 2 and a claimable level 3, icons 0 and 1 show as earned, icon 2 as
            // claimable, and the rest as locked.
            if (i <= m_NoweBadgeLevel - 1)
            {
                BadgeStage(0, BadgeIconList[i]);
            }
            else if (i == m_BadgeCanGetLevel - 1 & m_BadgeCanGetLevel > m_NoweBadgeLevel)
            {
                BadgeStage(1, BadgeIconList[i]);
            }
            else
            {
                BadgeStage(2, BadgeIconList[i]);
            }
        }
    }
    /// <summary>
    /// 設定頭銜陳設
    /// </summary>
    public void SettingBadge()
    {
        BadgeBool = PlayerData.s_PlayerData.Effectswitch;
        // OpenEffect is called on the first PlayerName found in the scene, each time the setting
        // is applied.
        PlayerName _PlayerName = FindObjectOfType(typeof(PlayerName)) as PlayerName;
        _PlayerName.OpenEffect();
        if (BadgeBool)
        {
            // Only the toggle matching the current setting is set to true; the other is not
            // touched here.
            BadgeEffectButtonOpen.GetComponent<UIToggle>().value = true;
        }
        else
        {
            BadgeEffectButtonClose.GetComponent<UIToggle>().value = true;
        }
    }
    /// <summary>
    /// 所以按鈕註冊的事件
    /// </summary>
    /// <param name="inSource"></param>
	private void OnClick(GameObject inSource)
    {
        for (int i = 0; i < ModelLabelList.Count; i++)
        {
            // Model previews react only while ChangeModelUI is open and the source is in
            // ModelLabelList. Matching is by name, so the labels need distinct names.
            if (ChangeModelUI.activeSelf && ModelLabelList.Contains(inSource))
            {
                if (inSource.transform.name == ModelLabelList[i].name)
                {
                    m_SelectModel = i;
                    m_ModelInfo.text = Localization.Get(m_info[i]);
                    ModelList[i].SetActive(true);
                    ModelLabelList[i].transform.FindChild("Checkmark").gameObject.SetActive(true);
                }
                else
                {
                    ModelList[i].SetActive(false);
                    ModelLabelList[i].transform.FindChild("Checkmark").gameObject.SetActive(false);
                }
            }
        }
        // The purchase is recognised by the GameObject name "BtnChangeModel". It uses m_NowSpirit
        // and m_ChangeModelNeedPrice as cached by the last InitPlayerModelInfo call.
        if (inSource.transform.name == "BtnChangeModel")
        {
            if (m_NowSpirit >= m_ChangeModelNeedPrice)
            {
                // Example: 500 spirit and a price of 200 leave 300, and choosing index 1 stores
                // UseModel 2.
                PlayerData.s_PlayerData.Spirit = (m_NowSpirit - m_ChangeModelNeedPrice); //魂靈減少
                PlayerData.s_PlayerData.UseModel = (m_SelectModel + 1);//造型設定
                PlayerData.s_PlayerData.ChangeModelCount = (m_NowChangeModelCount + 1);//造型次數增加
                SceneChurch _SceneChurch = FindObjectOfType(typeof(SceneChurch)) as SceneChurch;
                _SceneChurch.resetUseModel();
                RoleHeadControl _RoleHeadControl = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
                _RoleHeadControl.InitSpiritBar();
                // The panel is refilled from the updated PlayerData before it is destroyed at the
                // end of this block.
                InitPlayerData();
                InitPlayerModelInfo();
                UIMsgControl.s_UIMsgControl.setMsg("210113");
                Destroy(this.gameObject);
            }
        }
        if (inSource == BadgeEffectButtonOpen)
        {
            PlayerData.s_PlayerData.Effectswitch = true;
            SettingBadge();
        }
        else if (inSource == BadgeEffectButtonClose)
        {
            PlayerData.s_PlayerData.Effectswitch = false;
            SettingBadge();
        }

    }
    /// <summary>
    /// 關閉UI
    /// </summary>
    public void BtnClose()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        Destroy(this.gameObject);

    }
    /// <summary>
    /// 人物造型動作
    /// </summary>
    /// <returns></returns>
    IEnumerator OnStartAnimation()
    {
        while (true)
        {
            // Checked every 0.2 seconds: once idle1 has stopped, the model cross-fades back to
            // idle.
            if (!m_NowmodelPlayerMotion.IsPlaying("idle1"))
            {
                m_NowmodelPlayerMotion.CrossFade("idle", 0.3f);

            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// 抓各階段排行榜的人數
    /// </summary>
    public void getBadgePeople()
    {
        if (m_MedalPeopleControl != null)
        {
            m_MedalPeopleControl.m_RoleControl = this;

            for (int i = 0; i < m_MedalPeopleControl.MedalRankcount.Length; i++)
            {
                // Counts above 1,000,000 are written back into the array as 999999 and shown as
                // "999999+"; exactly 1,000,000 is shown as is. BadgePeople needs at least as many
                // labels as MedalRankcount has entries.
                if (m_MedalPeopleControl.MedalRankcount[i] > 1000000)
                {
                    m_MedalPeopleControl.MedalRankcount[i] = 999999;
                    BadgePeople[i].text = m_MedalPeopleControl.MedalRankcount[i] + "+";
                }
                else
                {
                    BadgePeople[i].text = m_MedalPeopleControl.MedalRankcount[i].ToString();
                }
            }

        }
    }

    bool m_isFirst = true;
    public void setColorWhite(UILabel _Label)
    {
        // The first non-white label passed in keeps its colour and clears m_isFirst. White labels
        // before it leave the flag set, and every call after it turns its label white.
        if (m_isFirst == false)
            _Label.color = Color.white;

        if (_Label.color != Color.white)
            m_isFirst = false;
    }
    public void setColorLabel(UILabel _Label)
    {
        // Only a white label is recoloured, to RGB 255, 85, 0, so a second call on the same label
        // changes nothing.
        if (_Label.color == Color.white)
            _Label.color = new Color32(255, 85, 0, 255);
    }
}
