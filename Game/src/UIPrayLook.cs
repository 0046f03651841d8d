/*
 * Detail window for one prayer, read from the first entry of m_UIPrayItemLook.GetItemConent, which
 * must hold an entry when the window starts. Start fills the labels and marks the prayer as cared
 * for if its id is in PlayerData's PrayerList. BtnCare lets the player care once: it gives a
 * reward, records the id and sends a PrayCare request. The reply either raises the item's count
 * label and closes the window, or undoes the record. Closing the window clears the shared
 * GetItemConent.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIPrayLook : MonoBehaviour 
{
#region public var
    public UIPrayItemLook m_UIPrayItemLook;

    public UILabel nickName;
    public UILabel Date;

    public UILabel Content;

    /// <summary>
    /// Set on a successful care reply; Update then destroys the window 0.2 s later.
    /// </summary>
    bool m_IsClosing = false;

    float m_CloseTimer = 0.0f;

    public GameObject m_BtnReceive;

    public bool _isCare = false;
#endregion
    void Start()
    {
        nickName.text = m_UIPrayItemLook.GetItemConent[0].nickname;
        Date.text = m_UIPrayItemLook.GetItemConent[0].create_date;

        Content.text = m_UIPrayItemLook.GetItemConent[0].content;

        List<string> GetPrayIdData = PlayerData.s_PlayerData.PrayerList;

        if (GetPrayIdData.Contains(m_UIPrayItemLook.GetItemConent[0].pray_id.ToString()))
            _isCare = true;
    }
	void Update() 
    {
        if (m_IsClosing)
        {
            m_CloseTimer += Time.deltaTime;
            // Adds up frame time from the reply, so the window stays about 0.2 s, roughly 12
            // frames at 60 per second.
            if (m_CloseTimer >= 0.2f)
            {
                Destroy(this.gameObject);
            }
        }
	}

    public void BtnClose()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        m_UIPrayItemLook.GetItemConent.Clear();
        Destroy(this.gameObject);
    }


    public void BtnCare()
    {
        // Refused with a message while the window is closing or when this prayer is already cared
        // for.
        if (!m_IsClosing && !_isCare)
        {
            //=====奖赏
            m_UIPrayItemLook.m_GetReward.GetRewardItem(m_BtnReceive.transform.position);


            // Called while _isCare is still false, so the id is added to PrayerList before the
            // request goes out.
            PrayisCare(m_UIPrayItemLook.GetItemConent[0].pray_id.ToString(), _isCare);
            // Set at once, so a second tap before the reply is refused; a failed request sets it back.
            _isCare = true;

            PPrayCare info = new PPrayCare();
            info.id = m_UIPrayItemLook.GetItemConent[0].pray_id;
            // Read now: closing the window clears the list before the reply comes.
            int careTimes = m_UIPrayItemLook.GetItemConent[0].care_times;
            Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.PrayCare, info, (type, obj) =>
            {
                PrayCare reply = obj as PrayCare;
                if (reply.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                    // Finds the list item's count label by path and shows the count read before
                    // the request plus one.
                    UILabel TimesLabel = GameObject.Find(m_UIPrayItemLook._ClickPrayName + "/LabelTimes").GetComponent<UILabel>();
                    TimesLabel.text = (careTimes + 1).ToString();
                    _isCare = true;
                    m_UIPrayItemLook.GetItemConent.Clear();
                    m_IsClosing = true;
                }
                else
                {
                    // Failure undoes the local record so the player can try again.
                    _isCare = false;
                    List<string> GetPrayIdData = PlayerData.s_PlayerData.PrayerList;
                    GetPrayIdData.Remove(info.id.ToString());
                    PlayerData.s_PlayerData.PrayerList = GetPrayIdData;
                }

            }, true);
        }
        else
        {
            UIMsgControl.s_UIMsgControl.setMsg("202019");
        }
    }

    /// <summary>
    /// Adds the id only when isCare is false, then assigns the list back to PrayerList.
    /// </summary>
    public void PrayisCare(string ContentId, bool isCare)
    {
        List<string> GetPrayIdData = PlayerData.s_PlayerData.PrayerList;
        if (!isCare)
        {
            GetPrayIdData.Add(ContentId);
            PlayerData.s_PlayerData.PrayerList = GetPrayIdData;
        }
    }

    public void OnClick()
    {
        m_UIPrayItemLook.OnChangeMailUIsetName(nickName.text);
    }
}
