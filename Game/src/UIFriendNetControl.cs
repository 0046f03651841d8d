/*
 * Fetches and caches friend data and sends friend-related requests through the shared HttpCache.
 * Results go to a UIFriendControl window that this class creates on demand under AnchorCenter.
 * Awake only prefetches the list into m_GetFriendList, and a later OnQueryFriendList() call
 * without an argument opens the window and builds rows from that cache. The add, delete and
 * profile-save callbacks update PlayerData or the window and show a message by localization key.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs one friend's personal-info response with their character response, and serves as the value
/// type of m_FriendDic.
/// </summary>
public class FriendInfoclass
{
    public GetPersonalInfo m_GetPersonalInfo;
    public GetCharacter m_GetCharacter;
}
public class UIFriendNetControl : MonoBehaviour
{
    public UIFriendControl m_UIFriendControl;
    public GetFriendList m_GetFriendList;

    #region 初始化
    /// <summary>
    /// Used both as the page size of list requests and as the cap on rows that UIFriendControl
    /// shows or allows before adding.
    /// </summary>
    public int m_QueryLimit = 50;
    public int m_QueryPrayListLImit = 5;
    public SceneChurch m_SceneChurch;

    void Awake()
    {
        // Runs before any window exists, so it only fills the cache.
        OnQueryFriendList(true);
    }

    /// <summary>
    /// Creates the window only when none exists. A destroyed window compares equal to null, so
    /// closing and reopening builds a fresh one. An object named AnchorCenter must be active in the
    /// scene.
    /// </summary>
    public void OnLoadResourcesUI()
    {
        if (m_UIFriendControl == null)
        {
            m_UIFriendControl = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Friend/UIFriend") as GameObject).GetComponent<UIFriendControl>();
            m_UIFriendControl.m_UIFriendNetControl = this;
        }
    }
    #endregion
    #region 查詢好友
    /// <summary>
    /// Without an argument, no request is sent: the window is opened and filled from whatever
    /// m_GetFriendList already holds. With true, the cache is refetched as page 1 of size
    /// m_QueryLimit.
    /// </summary>
    public void OnQueryFriendList(bool isFirst = false)
    {
        if (!isFirst)
        {
            OnLoadResourcesUI();
            m_UIFriendControl.onStart();
        }
        else
        {
            // The cache is cleared first, so a window opened before the reply sees null and shows
            // the empty tip rather than an older list.
            m_GetFriendList = null;
            PGetFriendList m_GetFriendListReq = new PGetFriendList();
            m_GetFriendListReq.page_no = 1;
            m_GetFriendListReq.page_size = m_QueryLimit;
            Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetFriendList, m_GetFriendListReq, (HttpRequestInfoTYPE arg1, IDynamicData arg2) =>
            {
                m_GetFriendList = arg2 as GetFriendList;
                if (m_GetFriendList.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                    if (!isFirst)
                    {
                        m_UIFriendControl.onStart();
                    }
                }
                else if (m_GetFriendList.getErrorCode() != ERROR_CODE.SUCCESS)
                {
                    UIMsgControl.s_UIMsgControl.setMsg("210093", false);
                }
            }, false);
        }
    }

    /// <summary>
    /// Destroys the rows immediately and then refetches the list. On success it rebuilds the rows,
    /// lets OnToggleFriendInfo select a friend, and switches the FriendInfoTitle tab on.
    /// m_UIFriendControl must already exist.
    /// </summary>
    public void OnQueryUpdateFriendList()
    {
        m_UIFriendControl.UpdateFriendList();

        PGetFriendList m_GetFriendListReq = new PGetFriendList();
        m_GetFriendListReq.page_no = 1;
        m_GetFriendListReq.page_size = m_QueryLimit;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetFriendList, m_GetFriendListReq, (HttpRequestInfoTYPE arg1, IDynamicData arg2) =>
        {
            m_GetFriendList = arg2 as GetFriendList;
            if (m_GetFriendList.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                m_UIFriendControl.onStart();
                m_UIFriendControl.OnToggleFriendInfo();
                // GameObject.Find only returns active objects, so FriendInfoTitle must be active
                // when the reply arrives.
                GameObject.Find("FriendInfoTitle").GetComponent<UIToggle>().value = true;
            }
            else if (m_GetFriendList.getErrorCode() != ERROR_CODE.SUCCESS)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210093", false);
            }
        }, false);
    }

    /// <summary>
    /// Adds the player's nickname to the edited fields. PlayerData and the window's labels change
    /// only after the server reports success, so a failed save leaves the old values on screen.
    /// </summary>
    public void OnQueryEditInfo(PSavePersonalInfo _SelfInfo)
    {
        PSavePersonalInfo m_savePersonalInfoReq = new PSavePersonalInfo();
        m_savePersonalInfoReq.nickname = PlayerData.s_PlayerData.Name;
        m_savePersonalInfoReq.church_name = _SelfInfo.church_name;
        m_savePersonalInfoReq.group_name = _SelfInfo.group_name;
        m_savePersonalInfoReq.self_introduction = _SelfInfo.self_introduction;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SavePersonalInfo, m_savePersonalInfoReq, (HttpRequestInfoTYPE arg1, IDynamicData arg2) =>
        {
            SavePersonalInfo m_SavePersonalInfo = arg2 as SavePersonalInfo;
            if (m_SavePersonalInfo.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                PlayerData.s_PlayerData.ChurchName = _SelfInfo.church_name;
                PlayerData.s_PlayerData.TeamName = _SelfInfo.group_name;
                PlayerData.s_PlayerData.Selfinfo = _SelfInfo.self_introduction;
                m_UIFriendControl.SelfInfo();
                UIMsgControl.s_UIMsgControl.setMsg("210131", false);
            }
        }, true);
    }

    /// <summary>
    /// On success it shows a message, refreshes the list and clears the selection. The selection is
    /// cleared before the refresh reply arrives, so the refresh selects the first row.
    /// NICK_NAME_NOT_EXIST and NICK_NAME_IS_IN each get their own message, and any other error gets
    /// a general one.
    /// </summary>
    public void OnAddFriend(PNewFriend inAddFriend)
    {
        PNewFriend m_NewFriendReq = new PNewFriend();
        m_NewFriendReq.nickname = inAddFriend.nickname;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.NewFriend, m_NewFriendReq, (HttpRequestInfoTYPE arg1, IDynamicData arg2) =>
        {
            NewFriend m_NewFriend = arg2 as NewFriend;
            if (m_NewFriend.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210118", false);
                OnQueryUpdateFriendList();
                m_UIFriendControl.m_NowFriendInfo = null;
            }
            else if (m_NewFriend.getErrorCode() == ERROR_CODE.NICK_NAME_NOT_EXIST)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210119", false);
            }
            else if (m_NewFriend.getErrorCode() == ERROR_CODE.NICK_NAME_IS_IN)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210144", false);
            }
            else
            {
                UIMsgControl.s_UIMsgControl.setMsg("210089", false);
            }
        }, true);
    }

    /// <summary>
    /// On success the row is removed locally and the cache is refetched without rebuilding the
    /// rows. FRIEND_NAME_NOT_EXIST shows its own message, and other error codes show nothing.
    /// </summary>
    public void OnQueryDeletel(FriendInfo FriendName, FriendClick nowFriendClick)
    {
        PDeletelFriend m_DeletelFriendReq = new PDeletelFriend();
        m_DeletelFriendReq.nickname = FriendName.nickname;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.DeleteFriend, m_DeletelFriendReq, (HttpRequestInfoTYPE arg1, IDynamicData arg2) =>
        {
            DeletelFriend m_DeletelFriend = arg2 as DeletelFriend;
            if (m_DeletelFriend.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210132", false);
                m_UIFriendControl.DeletelFriendList(nowFriendClick);
                OnQueryFriendList(true);
            }
            else if (m_DeletelFriend.getErrorCode() == ERROR_CODE.FRIEND_NAME_NOT_EXIST)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210157", false);
            }
        }, true);
    }

    #endregion

    #region 設定轉換介紹信寄送任命

    /// <summary>
    /// m_SceneChurch must be assigned before a mail is started from the friend window.
    /// </summary>
    public void OnChangeMailUIsetName(string inName)
    {
        m_SceneChurch.OnSetSendMailName(inName);
    }
    #endregion

    public Dictionary<string, FriendInfoclass> m_FriendDic = new Dictionary<string, FriendInfoclass>();
}
