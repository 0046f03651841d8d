/*
 * Runs the friend window. It builds one FriendClick row per entry of the list cached in
 * m_UIFriendNetControl, shows the chosen friend's details and prayer rows, and handles editing the
 * player's own info and adding or deleting friends. Input is checked here and then handed to
 * UIFriendNetControl, which sends the requests and calls back into public methods such as
 * SelfInfo, onStart and DeletelFriendList. m_NowFriendInfo and m_NowFriendClick hold the current
 * selection shared by the delete, mail and prayer paths. m_FriendClickList and m_FriendPrayList
 * mirror the rows under the two grids.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFriendControl : MonoBehaviour
{
    /// <summary>
    /// Set by UIFriendNetControl.OnLoadResourcesUI right after it creates this window, and cleared
    /// in OnDestroy.
    /// </summary>
    public UIFriendNetControl m_UIFriendNetControl;
    public GameObject m_Editinfo;
    public GameObject m_AddFriend;
    public UILabel m_NowCount;
    public UIInput m_InputFriendName;
    public UILabel m_SelfchurchLabel;
    public UILabel m_SelfteamLabel;
    public UILabel m_SelfinfoLabel;

    public UILabel m_churchLabel;
    public UILabel m_teamLabel;
    public UILabel m_infoLabel;

    public UILabel m_FriendunionLabel;
    public UILabel m_FriendteamLabel;
    public UILabel m_FriendinfoLabel;

    public UILabel m_FriendSpirit;
    public UILabel m_FriendTotalSpiit;
    public UILabel m_FriendPrayCount;
    public UISprite m_FriendUseModel;
    public UILabel m_BadgeLv;

    public UIGrid m_UIGrid;

    public UILabel m_TipLabel;
    /// <summary>
    /// Null means no friend is selected, which makes BtnDelete and BtnSendMail return at once and
    /// makes the toggle handlers pick the first row.
    /// </summary>
    public FriendInfo m_NowFriendInfo;
    public FriendClick m_NowFriendClick;

    /// <summary>
    /// Rows in list order, filled by onStart. Its Count is checked against m_QueryLimit before a
    /// friend may be added.
    /// </summary>
    public List<FriendClick> m_FriendClickList = new List<FriendClick>();

    public UILabel NoFriendLabel;

    public UIGrid m_PrayGrid;
    public UILabel NoFriendPrayLabel;

    public GameObject FriendInfos;

    void Start()
    {
        SelfInfo();
    }

    #region 查詢好友回來
    public UIScrollBar m_ScrollBarFriend;
    public UIScrollBar m_ScrollBarPray;
    /// <summary>
    /// Builds rows from the cached list, capped at m_QueryLimit. With a limit of 50 and 60 entries,
    /// i reaches 51 on the 51st entry and the loop stops, so 50 rows are made while the count label
    /// still shows 60. Old rows are not removed here, so a refresh must call UpdateFriendList
    /// first, as OnQueryUpdateFriendList does.
    /// </summary>
    public void onStart()
    {
        if (m_UIFriendNetControl.m_GetFriendList != null && m_UIFriendNetControl.m_GetFriendList.friend_info.Length != 0)
        {
            m_TipLabel.gameObject.SetActive(false);
            m_NowCount.text = m_UIFriendNetControl.m_GetFriendList.friend_info.Length.ToString();
            // The prefab is loaded once per call and cloned for each entry.
            GameObject m_friend = Resources.Load("Prefab/Friend/Player01") as GameObject;
            int i = 0;
            foreach (FriendInfo NowObj in m_UIFriendNetControl.m_GetFriendList.friend_info)
            {
                i++;
                if (i > m_UIFriendNetControl.m_QueryLimit)
                {
                    break;
                }
                // Each row gets its data and a back-reference to this window, so the row can
                // report clicks back here.
                FriendClick tempNewFriendControl = NGUITools.AddChild(m_UIGrid.gameObject, m_friend).GetComponent<FriendClick>();
                tempNewFriendControl.m_FriendInfo = NowObj;
                tempNewFriendControl.m_UIFriendControl = this;
                m_FriendClickList.Add(tempNewFriendControl);
            }
            OnUIGridReposition();
        }
        else
        {
            // A null or empty list shows the tip and leaves the count label unchanged.
            m_TipLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Both grids are laid out again together, so callers that change either list need only this
    /// one call.
    /// </summary>
    public void OnUIGridReposition()
    {
        m_UIGrid.repositionNow = true;
        m_UIGrid.Reposition();
        m_PrayGrid.repositionNow = true;
        m_PrayGrid.Reposition();
    }

    #endregion

    public void BtnClose()
    {
        // Destroying the window triggers OnDestroy, which removes every row it created.
        Destroy(gameObject);
    }
    #region 玩家自己資訊
    /// <summary>
    /// Also called after a successful save, so it must read PlayerData again rather than cache it.
    /// An empty introduction shows the localized text for key 210136 instead of a blank.
    /// </summary>
    public void SelfInfo()
    {
        m_SelfchurchLabel.text = PlayerData.s_PlayerData.ChurchName;
        m_SelfteamLabel.text = PlayerData.s_PlayerData.TeamName;
        if (PlayerData.s_PlayerData.Selfinfo == string.Empty)
        {
            m_SelfinfoLabel.text = Localization.Get("210136");
        }
        else
        {
            m_SelfinfoLabel.text = PlayerData.s_PlayerData.Selfinfo;
        }
    }

    #endregion
    #region 玩家編輯資訊
    /// <summary>
    /// The edit fields are filled with the current values before the panel opens, so unchanged
    /// fields are saved as they were.
    /// </summary>
    public void BtnEditinfo()
    {
        m_churchLabel.text = PlayerData.s_PlayerData.ChurchName;
        m_teamLabel.text = PlayerData.s_PlayerData.TeamName;
        m_infoLabel.text = PlayerData.s_PlayerData.Selfinfo;
        m_Editinfo.SetActive(true);
    }

    /// <summary>
    /// The panel closes and the request is sent only when validation passes. On failure the panel
    /// stays open and one message is shown. PlayerData changes only when the server reports
    /// success.
    /// </summary>
    public void OnReturnEditinfo()
    {
        PSavePersonalInfo _SelfInfo = OnGetEditSelfInfo();

        if (OnCheckMsg(_SelfInfo))
        {
            m_Editinfo.SetActive(false);
            m_UIFriendNetControl.OnQueryEditInfo(_SelfInfo);
        }
    }

    /// <summary>
    /// Values are trimmed, so leading and trailing spaces count toward neither the emptiness test
    /// nor the length limits.
    /// </summary>
    private PSavePersonalInfo OnGetEditSelfInfo()
    {
        return new PSavePersonalInfo()
        {
            church_name = m_churchLabel.text.Trim(),
            group_name = m_teamLabel.text.Trim(),
            self_introduction = m_infoLabel.text.Trim()
        };
    }

    /// <summary>
    /// Limits handed to OnCheckInputOverLimit: 26 for the church and group names and 151 for the
    /// introduction.
    /// </summary>
    private int m_Maxlimit = 26;
    private int m_MaxLimitContent = 151;
    /// <summary>
    /// The checks run in a fixed order and stop at the first failure, so exactly one message is
    /// shown. The order is empty introduction, then the length of church, group and introduction,
    /// then filtered words in the same field order. Church and group names may be empty.
    /// </summary>
    private bool OnCheckMsg(PSavePersonalInfo inMsg)
    {
        if (inMsg.self_introduction.Equals(string.Empty))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210075", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.OnCheckInputOverLimit(inMsg.church_name, m_Maxlimit))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210170", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.OnCheckInputOverLimit(inMsg.group_name, m_Maxlimit))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210171", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.OnCheckInputOverLimit(inMsg.self_introduction, m_MaxLimitContent))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210080", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.IsFilterWord(inMsg.church_name))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210172", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.IsFilterWord(inMsg.group_name))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210173", false);
            return false;
        }

        if (Game.NameFilterTableStaticData.IsFilterWord(inMsg.self_introduction))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210072", false);
            return false;
        }
        return true;
    }

    #endregion
    #region 新增好友
    public void BtnAddFriend()
    {
        m_AddFriend.SetActive(true);
    }

    /// <summary>
    /// Adding is refused once the row count reaches m_QueryLimit, the same cap that onStart applies
    /// to displayed rows. The input field is cleared only when the request is actually sent.
    /// </summary>
    public void OnReturnAddFriend()
    {
        PNewFriend _FriendName = OnGetFriendName();

        if (OnCheckMsg(_FriendName))
        {
            if (m_FriendClickList.Count < m_UIFriendNetControl.m_QueryLimit)
            {
                m_AddFriend.SetActive(false);
                m_InputFriendName.value = string.Empty;
                m_UIFriendNetControl.OnAddFriend(_FriendName);
            }
            else
            {
                UIMsgControl.s_UIMsgControl.setMsg("210124", false);
            }
        }
    }

    private PNewFriend OnGetFriendName()
    {
        return new PNewFriend()
        {
            nickname = m_InputFriendName.value.Trim()
        };
    }

    /// <summary>
    /// Rejects an empty name and the player's own name. string.Equals compares ordinally and
    /// case-sensitively, so a name differing only in case from the player's own passes.
    /// </summary>
    private bool OnCheckMsg(PNewFriend inMsg)
    {
        if (inMsg.nickname.Equals(string.Empty))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210075", false);
            return false;
        }

        if (inMsg.nickname.Equals(PlayerData.s_PlayerData.Name))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210130", false);
            return false;
        }

        return true;
    }
    #endregion
    #region 取消
    public void BtnCancel()
    {
        // Hides both panels but keeps any typed friend name for the next time the panel opens.
        m_Editinfo.SetActive(false);
        m_AddFriend.SetActive(false);
    }

    #endregion

    #region 刪除好友
    /// <summary>
    /// Asks for confirmation first. The callback reads m_NowFriendInfo and m_NowFriendClick when
    /// the player answers, not when the dialog opens.
    /// </summary>
    public void BtnDelete()
    {
        if (m_NowFriendInfo == null)
        {
            return;
        }

        UIMsgControl.s_UIMsgControl.setMsg("210123", true, (bool obj) =>
        {
            if (obj)
            {
                m_UIFriendNetControl.OnQueryDeletel(m_NowFriendInfo, m_NowFriendClick);
            }
        }, false);
    }

    /// <summary>
    /// Called by UIFriendNetControl after the server confirms a deletion. The row is destroyed only
    /// if it is still listed.
    /// </summary>
    public void DeletelFriendList(FriendClick nowFriendClick)
    {
        if (m_FriendClickList.Contains(nowFriendClick))
        {
            m_FriendClickList.Remove(nowFriendClick);
            GameObject.Destroy(nowFriendClick.gameObject);
        }

        // The count label is parsed and decremented in every case, so "12" becomes "11". The label
        // must hold an integer or int.Parse throws.
        int Count = int.Parse(m_NowCount.text) - 1;
        m_NowCount.text = Count.ToString();
        m_NowFriendInfo = null;
        m_NowFriendClick = null;
        // With the selection cleared, OnToggleFriendInfo selects the first remaining row, or shows
        // the no-friend label if none remain.
        OnToggleFriendInfo();
        OnUIGridReposition();
    }

    #endregion

    #region 刷新列表
    /// <summary>
    /// Empties the rows before a refresh. Destroying children by index works because Unity removes
    /// destroyed objects at the end of the frame, so childCount stays the same during the loop.
    /// </summary>
    public void UpdateFriendList()
    {
        m_FriendClickList.Clear();
        for (int i = 0; i < m_UIGrid.transform.childCount; i++)
        {
            GameObject.Destroy(m_UIGrid.transform.GetChild(i).gameObject);
        }
    }

    #endregion
    #region Toggle

    /// <summary>
    /// Unchecks every row. Each child of the grid must carry a UIToggle.
    /// </summary>
    public void OnToggleSelf()
    {
        for (int i = 0; i < m_UIGrid.transform.childCount; i++)
        {
            m_UIGrid.transform.GetChild(i).gameObject.GetComponent<UIToggle>().value = false;
        }
    }

    /// <summary>
    /// With no rows, it clears the detail labels and shows NoFriendLabel. Otherwise it shows the
    /// detail panel and, if nothing is selected yet, scrolls to the top and calls the first row's
    /// OnClick.
    /// </summary>
    public void OnToggleFriendInfo()
    {
        if (m_FriendClickList.Count == 0)
        {
            m_FriendunionLabel.text = string.Empty;
            m_FriendteamLabel.text = string.Empty;
            m_FriendinfoLabel.text = string.Empty;

            m_FriendSpirit.text = string.Empty;
            m_FriendTotalSpiit.text = string.Empty;
            m_FriendPrayCount.text = string.Empty;
            m_BadgeLv.text = string.Empty;

            NoFriendLabel.gameObject.SetActive(true);
            FriendInfos.SetActive(false);
        }
        else
        {
            NoFriendLabel.gameObject.SetActive(false);
            FriendInfos.SetActive(true);
            if (m_NowFriendInfo == null)
            {
                m_ScrollBarFriend.value = 0;
                m_FriendClickList[0].OnClick();
            }
        }
    }

    #endregion

    /// <summary>
    /// Clears the same labels as the empty branch of OnToggleFriendInfo, plus the avatar sprite,
    /// and leaves the visibility of the panels unchanged.
    /// </summary>
    public void OnResetInfo()
    {
        m_FriendunionLabel.text = string.Empty;
        m_FriendteamLabel.text = string.Empty;
        m_FriendinfoLabel.text = string.Empty;
        m_FriendSpirit.text = string.Empty;
        m_FriendTotalSpiit.text = string.Empty;
        m_FriendPrayCount.text = string.Empty;
        m_BadgeLv.text = string.Empty;
        m_FriendUseModel.spriteName = string.Empty;
    }

    /// <summary>
    /// Uses the same fallback for an empty introduction as SelfInfo.
    /// </summary>
    public void GetFriendInfo(GetPersonalInfo _FriendInfo)
    {
        m_FriendunionLabel.text = _FriendInfo.church_name;
        m_FriendteamLabel.text = _FriendInfo.group_name;

        if (_FriendInfo.self_introduction == string.Empty)
        {
            m_FriendinfoLabel.text = Localization.Get("210136");
        }
        else
        {
            m_FriendinfoLabel.text = _FriendInfo.self_introduction;
        }
    }

    /// <summary>
    /// Numeric fields are shown as plain numbers. The medal and the model id go through the two
    /// mapping helpers below.
    /// </summary>
    public void GetFriendCharacterInfo(GetCharacter _FriendCharacterInfo)
    {
        m_FriendSpirit.text = _FriendCharacterInfo.spirit.ToString();
        m_FriendTotalSpiit.text = _FriendCharacterInfo.total_spirit.ToString();
        m_FriendPrayCount.text = _FriendCharacterInfo.prayer.ToString();
        m_BadgeLv.text = FriendBadge(_FriendCharacterInfo.medal);
        m_FriendUseModel.spriteName = Friend_useModel(_FriendCharacterInfo.use_model);
    }

    /// <summary>
    /// Maps medal values 1 to 10 onto consecutive localization keys 201064 to 201073, so 4 gives
    /// 201067. Any other value, including 0 or negatives, falls back to the text for 1.
    /// </summary>
    public string FriendBadge(int BadgeName)
    {
        if (BadgeName == 1)
        {
            return Localization.Get("201064");
        }

        if (BadgeName == 2)
        {
            return Localization.Get("201065");
        }

        if (BadgeName == 3)
        {
            return Localization.Get("201066");
        }

        if (BadgeName == 4)
        {
            return Localization.Get("201067");
        }

        if (BadgeName == 5)
        {
            return Localization.Get("201068");
        }

        if (BadgeName == 6)
        {
            return Localization.Get("201069");
        }

        if (BadgeName == 7)
        {
            return Localization.Get("201070");
        }

        if (BadgeName == 8)
        {
            return Localization.Get("201071");
        }

        if (BadgeName == 9)
        {
            return Localization.Get("201072");
        }

        if (BadgeName == 10)
        {
            return Localization.Get("201073");
        }

        return Localization.Get("201064");
    }

    /// <summary>
    /// Values 1 to 5 choose an avatar sprite name. Any other value uses the sprite for 1.
    /// </summary>
    public string Friend_useModel(int useModel)
    {
        if (useModel == 1)
        {
            return "Avatar-Green Sheep";
        }

        if (useModel == 2)
        {
            return "Avatar-Purple Sheep";
        }

        if (useModel == 3)
        {
            return "Avatar-Red Sheep";
        }

        if (useModel == 4)
        {
            return "Avatar-Blue Sheep";
        }

        if (useModel == 5)
        {
            return "Avatar-Gazelle";
        }
        return "Avatar-Green Sheep";
    }

    /// <summary>
    /// Prayer rows created by OnGetPrayList. OnDestroy destroys them along with the friend rows.
    /// </summary>
    private List<FriendPrayListClick> m_FriendPrayList = new List<FriendPrayListClick>();
    /// <summary>
    /// Follows the same pattern as onStart, but is capped at m_QueryPrayListLImit, so with the
    /// limit at 5 the sixth entry ends the loop. Old rows are not removed, so UpdateFriendpray must
    /// run before a new list is shown.
    /// </summary>
    public void OnGetPrayList(GetPrayerListByNickname m_GetPrayerListByNickname)
    {
        if (m_GetPrayerListByNickname != null && m_GetPrayerListByNickname.pray_content.Length != 0)
        {
            NoFriendPrayLabel.gameObject.SetActive(false);
            GameObject m_prayGo = Resources.Load("Prefab/Friend/Pray01") as GameObject;
            int i = 0;
            foreach (PrayContent CurObj in m_GetPrayerListByNickname.pray_content)
            {
                i++;
                if (i > m_UIFriendNetControl.m_QueryPrayListLImit)
                {
                    break;
                }

                FriendPrayListClick tempNewFriendControl = NGUITools.AddChild(m_PrayGrid.gameObject, m_prayGo).GetComponent<FriendPrayListClick>();
                tempNewFriendControl.m_Prayers = CurObj;
                tempNewFriendControl.m_UIFriendControl = this;
                m_FriendPrayList.Add(tempNewFriendControl);
            }
            OnUIGridReposition();
        }
        else
        {
            NoFriendPrayLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the no-prayer label back on, so it stays visible unless OnGetPrayList later receives
    /// entries. The children are destroyed by index, with the same deferred-removal reasoning as
    /// UpdateFriendList.
    /// </summary>
    public void UpdateFriendpray()
    {
        NoFriendPrayLabel.gameObject.SetActive(true);
        m_FriendPrayList.Clear();
        for (int i = 0; i < m_PrayGrid.transform.childCount; i++)
        {
            GameObject.Destroy(m_PrayGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The scroll is always reset. With no friends it only shows the empty label. With friends but
    /// no selection, it checks the first row's toggle, stores that row's FriendInfo as the
    /// selection, and asks the row for its prayer list.
    /// </summary>
    public void OnToggleFriendPray()
    {
        m_ScrollBarPray.value = 0;

        if (m_FriendClickList.Count == 0)
        {
            NoFriendPrayLabel.gameObject.SetActive(true);
            return;
        }

        if (m_NowFriendInfo == null)
        {
            m_FriendClickList[0].GetComponent<UIToggle>().value = true;
            m_NowFriendInfo = m_FriendClickList[0].m_FriendInfo;
            m_FriendClickList[0].OnClickPrayList();
        }
    }

    #region 寄介紹信

    /// <summary>
    /// Hands the selected nickname to the scene through UIFriendNetControl and then closes this
    /// window.
    /// </summary>
    public void BtnSendMail()
    {
        if (m_NowFriendInfo == null)
        {
            return;
        }
        m_UIFriendNetControl.OnChangeMailUIsetName(m_NowFriendInfo.nickname);
        Destroy(this.gameObject);
    }

    #endregion

    #region 快速增加好友

    /// <summary>
    /// Only fills in the name and opens the panel. Validation and the limit check still happen in
    /// OnReturnAddFriend.
    /// </summary>
    public void OnFastAddFriend(string inName)
    {
        m_InputFriendName.value = inName;
        m_AddFriend.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Destroys every row this window created and drops both lists, so no method that walks them
    /// may run after this. UIFriendNetControl's reference to this window then compares equal to
    /// null in Unity, which lets OnLoadResourcesUI build a new window.
    /// </summary>
    public void OnDestroy()
    {
        m_UIFriendNetControl = null;

        for (int i = 0; i < m_FriendClickList.Count; i++)
        {
            GameObject.Destroy(m_FriendClickList[i].gameObject);
        }
        m_FriendClickList.Clear();
        m_FriendClickList = null;

        for (int j = 0; j < m_FriendPrayList.Count; j++)
        {
            GameObject.Destroy(m_FriendPrayList[j].gameObject);
        }
        m_FriendPrayList.Clear();
        m_FriendPrayList = null;
    }

    /// <summary>
    /// Stays true until a label that is not white has passed through setColorWhite.
    /// </summary>
    private bool m_isFirst = true;
    /// <summary>
    /// While m_isFirst is true, labels keep their color, and the first non-white label seen turns
    /// m_isFirst false. For example, a white label leaves everything unchanged, an orange one flips
    /// the flag, and every later call paints its label white.
    /// </summary>
    public void setColorWhite(UILabel _Label)
    {
        if (!m_isFirst)
        {
            _Label.color = Color.white;
        }

        if (_Label.color != Color.white)
        {
            m_isFirst = false;
        }
    }

    /// <summary>
    /// Turns only white labels orange (255, 85, 0). Labels of any other color are left as they are.
    /// </summary>
    public void setColorLabel(UILabel _Label)
    {
        if (_Label.color == Color.white)
        {
            _Label.color = new Color32(255, 85, 0, 255);
        }
    }
}
