/*
 * Prayer-writing panel. Awake fills ten preset labels with random localized prayers, and
 * BtnDefault copies a chosen preset into the input field. BtnSend checks the cooldown kept by
 * UIPrayControl, then the text, then the Spirit cost. It then charges Spirit, posts the prayer,
 * grants a reward, counts the prayer and closes the panel. Only the server reply's success path
 * starts the next cooldown.
 */
using UnityEngine;
using Game;

public class UIPray : MonoBehaviour
{
    public UIPrayControl m_UIPrayControl;
    public UIInput m_Inputpray;
    public GetReward m_GetReward;
    public GameObject m_BtnSend;
    public int m_SendNeedCost;
    public UILabel m_ShowNeedCost;
    public int m_Maxlimit = 2000; //禱告字數輸入上限

    void Awake()
    {
        RandomDefault();
    }

    void Start()
    {
        // Uses an existing GetReward or adds one, so BtnSend always has a component to call.
        m_GetReward = GetComponent<GetReward>();
        if (m_GetReward == null)
        {
            m_GetReward = gameObject.AddComponent<GetReward>();
        }
        m_ShowNeedCost.text = m_SendNeedCost.ToString();
    }

    public void  BtnClose()
    {
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        Destroy(this.gameObject);
    }
	
	public void BtnDefault(GameObject button)
	{
		
		// Reads the preset label under the clicked button and writes its text into the
		// Input_Content field.
		string str = Utility.getUILabelText(button.name+"/"+"Label_DefaultPray");
		GameObject.Find("Input_Content").GetComponent<UIInput>().value = str;
	}

    string getSendPray()
    {
        return m_Inputpray.value.Trim();
    }
	
    public void BtnSend()
    {
        if (!m_UIPrayControl.OnCheckCanPray())
        {
            UIMsgControl.s_UIMsgControl.setMsg("210084");
            return;
        }
        if (!OnCheckMsg(getSendPray()))
        {
            return;
        }
        // Spirit is checked only after the cooldown and the text pass, so a rejected message costs
        // nothing.
        if (PlayerData.s_PlayerData.Spirit < m_SendNeedCost)
        {
            UIMsgControl.s_UIMsgControl.setMsg("210088");
            return;
        }
        PlayerData.s_PlayerData.Spirit -= m_SendNeedCost;
        PPray tempPray = new PPray();
        tempPray.church_id = 0;
        tempPray.content =  getSendPray();
        tempPray.language = DataLanguage();
       // The request is sent without waiting. The reward, prayer count and panel close below
       // happen at once, whatever the reply is.
       Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.Pray, tempPray, (type, obj) =>
        {
           Pray reply = obj as Pray;
           if (reply.getErrorCode() == ERROR_CODE.SUCCESS) {

               Debug.Log("Sussce");
               // The 60-second cooldown in UIPrayControl starts only on a successful reply.
               m_UIPrayControl.m_PrayTime = Time.time;
           }

        });

        m_GetReward.GetRewardItem(m_BtnSend.transform.position);
        PlayerData.s_PlayerData.PrayerCount++;

        Destroy(this.gameObject);
    }

    public void SetNotification()
    {
        PSetNotification tempNoti = new PSetNotification();
        tempNoti.nickname = PlayerData.s_PlayerData.Name;
        tempNoti.type = 0;

        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SetNotification, tempNoti, null);
    }

    public void RandomDefault()
    {

        int[] tempNum = UtilsScript.Array_RandomNoRepeatElement(73, 10);

        for (int i = 1; i <= 10; i++)
        {
            // Labels are named Test001 to Test0010. Each gets key 102001 plus one helper value;
            // for example, a value of 5 gives key 102006.
            GameObject.Find("Test00" + i + "/Label_DefaultPray").GetComponent<UILocalize>().key = (102001 + tempNum[i-1]).ToString();
        }

    }
 
    bool OnCheckMsg(string inMsg)
    {

        // Input is trimmed before this check, so text that is only whitespace counts as empty.
        if (inMsg.Equals(string.Empty))
        {            
            UIMsgControl.s_UIMsgControl.setMsg("210075");
            return false;
        }

        if (Game.FilterTableStaticData.OnCheckInputOverLimit(inMsg, m_Maxlimit))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210080");
            return false;
        }

        if (Game.FilterTableStaticData.IsFilterWord(inMsg))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210072");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Maps the current Localization language to a short code. Any language not listed falls back
    /// to "en".
    /// </summary>
    public string DataLanguage()
    {
        if (Localization.language == "English")
        {
            return "en";
        }
        else if (Localization.language == "繁體中文")
        {
            return "tw";
        }
        else if (Localization.language == "简体中文")
        {
            return "cn";
        }
        return "en";
    }
}
