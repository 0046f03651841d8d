/*
 * Handles a click on one friend entry: it marks the entry and the friend info tab as selected,
 * makes this friend the current one on the shared UIFriendControl, and shows the friend's
 * personal, character and prayer data. Personal and character replies come from m_FriendDic when
 * already stored there. Otherwise a GetPersonalInfo request is sent, and its success starts a
 * GetCharacter request that stores both replies in m_FriendDic under the nickname. The prayer list
 * is fetched again when none is held or the last success is over 600 seconds old.
 */
using UnityEngine;
using Game;

public class FriendClick : MonoBehaviour
{
    //朋友列表
    public UIFriendControl m_UIFriendControl;
    public FriendInfo m_FriendInfo;
    public UILabel m_FriendName;
    /// <summary>
    /// 朋友個人資訊API
    /// </summary>
    public GetPersonalInfo m_GetPersonalInfo;
    public GetCharacter m_GetCharacter;
    //朋友祈禱內容API
    public GetPrayerListByNickname m_GetPrayerListByNickname;
    /// <summary>
    /// Time.time of the last successful prayer-list fetch; Start also sets it, so the first
    /// 600-second window runs from Start.
    /// </summary>
    private float m_QueryTime;
    private float m_WaitTime = 600;//600秒

    void Start()
    {
        m_QueryTime = Time.time;//獲取時間
        if (m_FriendInfo != null)
        {
            m_FriendName.text = m_FriendInfo.nickname;//朋友名稱
        }
    }

    /// <summary>
    /// True only strictly after m_QueryTime + m_WaitTime: with a fetch at 100 s it stays false at
    /// 700 s and turns true just after.
    /// </summary>
    bool OnCheckQuery()//確認是否超過時間查詢
    {
        if (Time.time > m_QueryTime + m_WaitTime)
        {
            return true;
        }
        return false;
    }

    public void OnClick()
    {
        //朋友個人資訊按鈕
        GameObject.Find("FriendInfoTitle").GetComponent<UIToggle>().value=true;
        this.gameObject.GetComponent<UIToggle>().value=true;
        GameObject.Find("FriendInfoTitle").GetComponentInChildren<UILabel>().color = new Color32(255, 85, 0, 255);
        //點擊朋友並將DATA丟給總管理查詢
        m_UIFriendControl.m_NowFriendInfo = m_FriendInfo;
        m_UIFriendControl.m_NowFriendClick = this;
        m_UIFriendControl.OnResetInfo();//重置朋友名稱

        //查詢朋友個人資訊
        if (m_GetPersonalInfo==null||m_GetCharacter==null)
        {
            // Either reply missing means a fetch is needed; once both are held, later clicks reuse
            // them and never refresh personal or character data.
            OnQueryFriendInfo(m_FriendInfo.nickname);//查詢名稱
        }
        else
        {
            m_UIFriendControl.GetFriendInfo(m_GetPersonalInfo);//顯示個人資訊
            m_UIFriendControl.GetFriendCharacterInfo(m_GetCharacter);
        }
        // The prayer list is handled on every click, whichever branch ran above.
        OnClickPrayList();//朋友祈禱按鈕

    }
    public void OnClickPrayList()
    {

        m_UIFriendControl.UpdateFriendpray();
        // Null covers both never fetched and last fetch failed.
        if (m_GetPrayerListByNickname == null||OnCheckQuery())
        {
            OnQueryPrayList(m_FriendInfo.nickname);
        }
        else
        {
            m_UIFriendControl.OnGetPrayList(m_GetPrayerListByNickname);//顯示朋友祈禱內容
        }
    }

    public void OnQueryFriendInfo(string FriendName)
    {
        // m_FriendDic is keyed by nickname, so a friend already stored there needs no request.
        if (m_UIFriendControl.m_UIFriendNetControl.m_FriendDic.ContainsKey(FriendName))
        {
            FriendInfoclass m_FriendclassInfo = m_UIFriendControl.m_UIFriendNetControl.m_FriendDic[FriendName];
            m_GetPersonalInfo = m_FriendclassInfo.m_GetPersonalInfo;
            m_GetCharacter = m_FriendclassInfo.m_GetCharacter;
            m_UIFriendControl.GetFriendInfo(m_GetPersonalInfo);
            m_UIFriendControl.GetFriendCharacterInfo(m_GetCharacter);
        }
        else
        {
            PGetPersonalInfo pGetPersonalInfo = new PGetPersonalInfo();
            pGetPersonalInfo.nickname = FriendName;
            Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetPersonalInfo, pGetPersonalInfo, delegate(HttpRequestInfoTYPE arg1, IDynamicData arg2)
            {
                m_GetPersonalInfo = arg2 as GetPersonalInfo;
                // On a failed reply nothing is shown and no character request is made.
                if (m_GetPersonalInfo.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                    // OnDestroy sets this to null, so a reply arriving after the entry is
                    // destroyed stops here.
                    if (m_UIFriendControl == null)
                    {
                        return;
                    }
                    m_UIFriendControl.GetFriendInfo(m_GetPersonalInfo);

                    m_UIFriendControl.NoFriendLabel.gameObject.SetActive(false);


                    // Checked again because another item may have stored this friend while the
                    // request was pending.
                    if (m_UIFriendControl.m_UIFriendNetControl.m_FriendDic.ContainsKey(FriendName))
                    {
                       
                    }
                    else
                    {
                        
                        // The personal reply is passed along so the character callback can store
                        // both together.
                        OnQueryFriendCharacterInfo(FriendName, m_GetPersonalInfo);
                    }
                }
            }, true);
        }
    }
    /// <summary>
    /// Requests the friend's character data; on success it shows it and stores it with the given
    /// personal reply in m_FriendDic.
    /// </summary>
    public void OnQueryFriendCharacterInfo(string FriendName,GetPersonalInfo _inGetPersonalInfo)
    {
       
        PGetCharacter pGetCharacter = new PGetCharacter();
        pGetCharacter.nickname = FriendName;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetCharacter, pGetCharacter, delegate(HttpRequestInfoTYPE arg1, IDynamicData arg2)
        {
            m_GetCharacter = arg2 as GetCharacter;
            if (m_GetCharacter != null && m_GetCharacter.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                if (m_UIFriendControl == null)
                {
                    return;
                }
                m_UIFriendControl.GetFriendCharacterInfo(m_GetCharacter);
                m_UIFriendControl.NoFriendLabel.gameObject.SetActive(false);

                FriendInfoclass m_FriendInfoclass = new FriendInfoclass();
                m_FriendInfoclass.m_GetPersonalInfo = _inGetPersonalInfo;
                m_FriendInfoclass.m_GetCharacter = m_GetCharacter;
                // The indexer overwrites an existing entry for this nickname, where Add would
                // throw on a duplicate key.
                m_UIFriendControl.m_UIFriendNetControl.m_FriendDic[FriendName] = m_FriendInfoclass;
            }
        }, true);
    }
    public void OnQueryPrayList(string FriendName)//朋友祈禱內容
    {
        PGetPrayerListByNickname pGetPrayerListByNickname = new PGetPrayerListByNickname();
        pGetPrayerListByNickname.nickname = FriendName;
        // Only the first page of five prayers is requested.
        pGetPrayerListByNickname.page_no = 1;
        pGetPrayerListByNickname.page_size = 5;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetPrayerListByNickname, pGetPrayerListByNickname, delegate(HttpRequestInfoTYPE arg1, IDynamicData arg2)
        {
            m_GetPrayerListByNickname = arg2 as GetPrayerListByNickname;
            if (m_GetPrayerListByNickname.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                if (m_UIFriendControl == null)
                {
                    return;
                }
                m_UIFriendControl.OnGetPrayList(m_GetPrayerListByNickname);//顯示朋友祈禱內容
                // Only a successful fetch restarts the 600-second window.
                m_QueryTime = Time.time;
            }
            else
            {
                // A failed reply is not kept, so the next click asks again.
                m_GetPrayerListByNickname = null;
            }
        }, false);//不可取消
    }
    void OnDestroy()
    {
        m_UIFriendControl = null;
        m_FriendInfo = null;
    }
}
