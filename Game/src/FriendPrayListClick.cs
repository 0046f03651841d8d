/*
 * Shows one of a friend's prayers and lets the player care about it once. Start fills the labels,
 * names the object after the prayer id, sets _isCare if that id is already in
 * PlayerData.s_PlayerData.PrayerList, and makes sure a GetReward component exists. BtnCareButton
 * gives the reward, records the id and sends a PrayCare request, removing the id again if the
 * server reports failure; when the prayer is already cared for, it shows message 202019.
 */
using UnityEngine;
using Game;

public class FriendPrayListClick : MonoBehaviour
{

    //朋友列表
    public UIFriendControl m_UIFriendControl;
    public PrayContent m_Prayers;
    
    public UILabel m_FriendTime;
    public UILabel m_FriendContent;

    public bool _isCare;

    public GetReward m_GetReward;
    public GameObject m_BtnCare;
    void Start()
    {
        if (m_Prayers != null)
        {
            this.gameObject.name = m_Prayers.id.ToString();
            m_FriendTime.text = m_Prayers.create_time;//祈禱時間
            m_FriendContent.text = m_Prayers.content;//祈禱內容
        }

        var temp = PlayerData.s_PlayerData.PrayerList;
        if (temp.Contains(m_Prayers.id.ToString()))
        {
            _isCare = true;
        }

        m_GetReward = this.GetComponent<GetReward>();
        if (m_GetReward == null)
        {
            m_GetReward = this.gameObject.AddComponent<GetReward>();
        }
    }

    public void BtnCareButton()
    {
        if (!_isCare)
        {
            // The reward and the local record happen before the server replies. _isCare turns true
            // at once, so a second tap is refused, and back to false when the care request fails.
            m_GetReward.GetRewardItem(m_BtnCare.transform.position);


            // _isCare is still false here, so PrayisCare adds the id; swapping this with the next
            // line would skip the add.
            PrayisCare(m_Prayers.id.ToString(), _isCare);
            _isCare = true;
            PPrayCare pPrayCare = new PPrayCare();
            pPrayCare.id = m_Prayers.id;
            Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.PrayCare, pPrayCare, delegate(HttpRequestInfoTYPE type, IDynamicData obj)
            {
                PrayCare prayCare = obj as PrayCare;
                if (prayCare.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                    Debug.Log("success");
                    _isCare = true;
                }
                else
                {
                    _isCare = false;
                    var temp = PlayerData.s_PlayerData.PrayerList;
                    temp.Remove(pPrayCare.id.ToString());
                    PlayerData.s_PlayerData.PrayerList = temp;
                }
            }, true);
        }
        else
        {
            UIMsgControl.s_UIMsgControl.setMsg("202019", false, null,false);
        }
    }

    /// <summary>
    /// Adds the id only when isCare is false, with no duplicate check, and assigns the list back
    /// through the PrayerList property.
    /// </summary>
    public void PrayisCare(string ContentId,bool isCare)
    {
        var temp = PlayerData.s_PlayerData.PrayerList;

        if (!isCare)
        {
            temp.Add(ContentId);
            PlayerData.s_PlayerData.PrayerList=temp;
        }
    }
}
