/*
 * Mail networking for the church scene: fetches the inbox, deletes and sends mail, and drives the
 * new-mail tip through SceneChurch. While the panel exists, inbox queries are limited to one per
 * m_WaitTime seconds; inside that window the cached m_GetMsgInbox is rebuilt into the panel
 * instead. The panel is created on demand under AnchorCenter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMailNetControl : MonoBehaviour
{
	public SceneChurch m_SceneChurch;

	public UIMailControl m_UIMailControl;

	public GetMsgInbox m_GetMsgInbox;

	float m_QueryTime;

	float m_WaitTime = 10f;

    public int m_QueryLimit = 31;

	float m_SendWaitTime = 30f;

	/// <summary>
	/// Starting at -30 makes OnCheckCanSend true from the first moment: any time above 30 + (-30) =
	/// 0 passes.
	/// </summary>
	float m_SendTime = -30f;

	void Start()
	{
		// A panel opened within 10 seconds of start reuses the inbox fetched here.
		m_QueryTime = Time.time;

		OnQueryMail(true);
	}

	bool OnCheckQuery()
	{
		// With m_WaitTime at 10 and a last query at 100 s, a query at 105 s reuses the cache, and
		// one at 110.5 s goes to the server.
		if (Time.time > m_QueryTime + m_WaitTime)
		{
			return true;
		}

		return false;
	}

	void OnCheckShowTip()
	{
		if (m_GetMsgInbox != null && m_GetMsgInbox.messages != null)
		{
			// This only turns the tip on, for the first message whose id is not in the read list;
			// it never turns the tip off.
			List<string> ReadMailList = PlayerData.s_PlayerData.ReadMailList;

			foreach (MailMessages temp in m_GetMsgInbox.messages)
			{
				if (!ReadMailList.Contains(temp.id.ToString()))
				{
					OnShowNewMailTip(true);
					break;
				}
			}
		}
	}

	public void OnShowNewMailTip(bool IsShow)
	{
		m_SceneChurch.m_UIMailTipControl.OnIsShowTip(IsShow);
	}

	public void OnSetSendMailName(string inName)
	{
		OnQueryMail(false);

		m_UIMailControl.OnSetSendMailName(inName);
	}

	public void OnSendMail(PSendMsg inPSendMsg, Action<bool> inCallBack)
	{
        HttpCache.Instance.request(HttpRequestInfoTYPE.SendMsg, inPSendMsg, (type, obj) =>
            {
                SendMsg sendMsg = obj as SendMsg;

                if (sendMsg.getErrorCode() == ERROR_CODE.SUCCESS)
                {
					inCallBack(true);
					OnSetSendTime();
					UIMsgControl.s_UIMsgControl.setMsg("210051",false);
                }
                else
                {
					inCallBack(false);
					UIMsgControl.s_UIMsgControl.setMsg("210052",false);
					Debug.Log("SendMail : "+sendMsg.getLog());
                }
            }, true);
	}

	public void OnLoadResourcesUI()
	{
		if (m_UIMailControl == null)
		{
			m_UIMailControl = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Mail/UIMail") as GameObject).GetComponent<UIMailControl>();

			m_UIMailControl.m_UIMailNetControl = this;
		}
	}

	public void OnQueryMail(bool IsFrist = false)
	{
		if (!IsFrist)
		{
			OnLoadResourcesUI();
		}

		// The cache is reused only on a later query, inside the wait window, and with a panel to
		// show it.
		if (OnCheckQuery() == false && IsFrist == false && m_UIMailControl != null)
		{
			m_UIMailControl.OnStart();
			return;
		}

		// Cleared before the request, so a panel rebuilt while the request is pending shows the
		// empty tip.
		m_GetMsgInbox = null;

		PGetMsgInbox param = new PGetMsgInbox();
		param.page_no = 1;
		param.page_size = m_QueryLimit;

        HttpCache.Instance.request(HttpRequestInfoTYPE.GetMsgInbox, param, (type, obj) =>
            {
                m_GetMsgInbox = obj as GetMsgInbox;

                if (m_GetMsgInbox.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                	OnCheckShowTip();

					// The first query only updates the tip. Later successful queries also rebuild
					// the panel and restart the wait window.
					if (!IsFrist && m_UIMailControl != null)
					{
						m_UIMailControl.OnStart();
						m_QueryTime = Time.time;
					}
                }
                else
                {
                	UIMsgControl.s_UIMsgControl.setMsg("210076",false);
                	Debug.Log("GetMsgInbox : "+m_GetMsgInbox.getLog());
                }
            }, true);
	}

	public void OnDeleteMail(MailMessages inMessages, Action<MailMessages> inCallback)
	{
        PDeleteMsg param = new PDeleteMsg();
        param.character_mail_id = inMessages.id;

        HttpCache.Instance.request(HttpRequestInfoTYPE.DeleteMsg, param, (type, obj) =>
            {
                DeleteMsg deleteMsg = obj as DeleteMsg;

                if (deleteMsg.getErrorCode() == ERROR_CODE.SUCCESS)
                {
                    inCallback(inMessages);
                    // The deleted message is filtered out of the cached inbox, so a later cache
                    // reuse will not rebuild it.
                    m_GetMsgInbox.messages = Array.FindAll(m_GetMsgInbox.messages, m => m.id != inMessages.id);
                }
                else
                {
                	UIMsgControl.s_UIMsgControl.setMsg("210077",false);
                	Debug.Log("DeleteMsg : "+deleteMsg.getLog());
                	inCallback = null;
                }
            }, true);
	}

	public bool OnCheckCanSend()
	{
		if (Time.time > m_SendWaitTime + m_SendTime)
		{
			return true;
		}

		return false;
	}

	public void OnSetSendTime()
	{
		m_SendTime = Time.time;
	}
}
