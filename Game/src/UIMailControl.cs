/*
 * Mail panel that builds one item per inbox message fetched by UIMailNetControl, tracks read state
 * through PlayerData.ReadMailList, and switches between a read view and a send view. Items call
 * back into OnSetMailLook and OnDeleteMail. A successful delete removes the id from the read list,
 * drops the item, refreshes the new-mail tip and re-lays out the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMailControl:MonoBehaviour
{
	public UIMailNetControl m_UIMailNetControl;

	public UIMailLookControl m_UIMailLookControl;

	public UIMailSendControl m_UIMailSendControl;

	public UIGrid m_UIGrid;

	public UILabel m_TipLabel;

	/// <summary>
	/// Filled by OnStart. OnDestroy sets it to null, and the delete callback checks for that.
	/// </summary>
	List<UIMailItemControl> m_UIMailItemList = new List<UIMailItemControl>();

	UIFriendNetControl m_UIFriendNetControl;

	void Start()
	{
		// Links the send view back to this panel.
		m_UIMailSendControl.m_UIMailControl = this;
	}

	public void OnStart()
	{
		// The items of an earlier query go first, so each mail shows once.
		foreach (UIMailItemControl temp in m_UIMailItemList)
		{
			UnityEngine.Object.Destroy(temp.gameObject);
		}
		m_UIMailItemList.Clear();

		// If the inbox is null or has no messages, the tip label is shown instead of a list.
		if (m_UIMailNetControl.m_GetMsgInbox != null && m_UIMailNetControl.m_GetMsgInbox.messages.Length > 0)
		{
			m_TipLabel.gameObject.SetActive(false);

			List<string> ReadMailList = PlayerData.s_PlayerData.ReadMailList;

			GameObject MailItemControl_Prefab = Resources.Load("Prefab/Mail/MailItem") as GameObject;

			int count = 0;

            // count is incremented before the check, so at most m_QueryLimit items are built. With
            // a limit of 31, the 32nd message stops the loop.
            foreach (MailMessages temp_MailMessages in m_UIMailNetControl.m_GetMsgInbox.messages)
			{
                count++;
                if (count>m_UIMailNetControl.m_QueryLimit)
                {
                    break;
                }
				UIMailItemControl tempUIMailItemControl = NGUITools.AddChild(m_UIGrid.gameObject, MailItemControl_Prefab).GetComponent<UIMailItemControl>();

				tempUIMailItemControl.m_Messages = temp_MailMessages;
				tempUIMailItemControl.m_UIMailControl = this;

				if (ReadMailList.Contains(temp_MailMessages.id.ToString()))
				{
					tempUIMailItemControl.m_IsRead = true;
				}
				m_UIMailItemList.Add(tempUIMailItemControl);
			}

			OnUIGridReposition();
		}
		else
		{
			m_TipLabel.gameObject.SetActive(true);
		}
	}

	public void OnSetMailLook(MailMessages inMsg, bool IsRead)
	{
		List<string> ReadMailList = PlayerData.s_PlayerData.ReadMailList;

		// Only an unread mail adds its id, so reopening a mail does not add it twice.
		if (IsRead == false)
		{
			ReadMailList.Add(inMsg.id.ToString());
			PlayerData.s_PlayerData.ReadMailList = ReadMailList;
		}

		OnShowMailLook();

		m_UIMailLookControl.OnSetContent(inMsg);
	}

	public void OnDeleteMail(MailMessages inMsg, UIMailItemControl inUIMailItemControl)
	{
		m_UIMailNetControl.OnDeleteMail(inMsg, delegate (MailMessages inMessages)
			{

				List<string> ReadMailList = PlayerData.s_PlayerData.ReadMailList;

				if (ReadMailList.Contains(inMessages.id.ToString()))
				{
					ReadMailList.Remove(inMessages.id.ToString());

					PlayerData.s_PlayerData.ReadMailList = ReadMailList;
				}

				// OnDestroy clears the list when the panel closed before the reply.
				if (m_UIMailItemList == null)
				{
					return;
				}

				// The item is removed only while this panel still tracks it. An item already
				// cleared by a later OnStart is left alone.
				if (m_UIMailItemList.Contains(inUIMailItemControl))
				{
					m_UIMailItemList.Remove(inUIMailItemControl);

					UnityEngine.Object.Destroy(inUIMailItemControl.gameObject);
				}

				// The tip is recomputed from the remaining items, then the grid closes the gap.
				OnCheckIsShowMailTip();
				OnUIGridReposition();
			});
	}

	public void OnCheckIsShowMailTip()
	{
		// One unread item is enough to keep the new-mail tip on. It is hidden only when all items
		// are read or none remain.
		foreach (UIMailItemControl temp in m_UIMailItemList)
		{
			if (temp.m_IsRead == false)
			{
				m_UIMailNetControl.OnShowNewMailTip(true);
				return;
			}
		}

		m_UIMailNetControl.OnShowNewMailTip(false);
	}

	public void OnSetSendMailName(string inName)
	{
		m_UIMailSendControl.OnSetSendMailName(inName);

		OnShowMailSend();
	}

	public void OnAddFriend()
	{
		if (m_UIFriendNetControl == null)
		{
			m_UIFriendNetControl = FindObjectOfType(typeof (UIFriendNetControl)) as UIFriendNetControl;
		}

		string friendName = string.Empty;

		// The sender of the open mail takes priority over the send view's name box. If neither
		// view is active, the name stays empty and the method returns.
		if (m_UIMailLookControl.gameObject.activeSelf)
		{
			friendName = m_UIMailLookControl.m_SenderLabel.text;
		}
		else if (m_UIMailSendControl.gameObject.activeSelf)
		{
			friendName = m_UIMailSendControl.Name_Input.value;
		}

		friendName = friendName.Trim();

        if (friendName == string.Empty || friendName == string.Empty)
		{
			return;
		}

		// The friend panel is loaded on demand and started before the fast add, then this mail
		// panel closes.
		if (m_UIFriendNetControl.m_UIFriendControl == null)
		{
			m_UIFriendNetControl.OnLoadResourcesUI();
		}
		m_UIFriendNetControl.m_UIFriendControl.onStart();
		m_UIFriendNetControl.m_UIFriendControl.OnFastAddFriend(friendName);
		OnClose();
	}

	public void OnSendMail(PSendMsg inMsg)
	{
		// The send form is reset only after a successful send.
		m_UIMailNetControl.OnSendMail(inMsg, delegate (bool ans)
			{
				if (ans)
				{
					m_UIMailSendControl.OnResetSendMsg();
				}
			});
	}

	public void OnShowMailLook()
	{
		m_UIMailLookControl.gameObject.SetActive(true);
		m_UIMailSendControl.gameObject.SetActive(false);
	}

	public void OnShowMailSend()
	{
		m_UIMailLookControl.gameObject.SetActive(false);
		m_UIMailSendControl.gameObject.SetActive(true);
	}

	public void OnUIGridReposition()
	{
		m_UIGrid.repositionNow = true;
		m_UIGrid.Reposition();
	}

    public void OnClose()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Destroys every item and nulls the list, which a pending delete callback uses to tell that
	/// the panel is gone.
	/// </summary>
	public void OnDestroy()
	{
		m_UIMailNetControl = null;
		m_UIMailLookControl = null;
		m_UIMailSendControl = null;

		foreach (UIMailItemControl temp in m_UIMailItemList)
		{
			UnityEngine.Object.Destroy(temp.gameObject);
		}
		m_UIMailItemList.Clear();
		m_UIMailItemList = null;
	}
}
