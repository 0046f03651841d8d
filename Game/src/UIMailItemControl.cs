/*
 * One mail row. Start fills the sender, subject and send time and shows the read or unread marker
 * according to m_IsRead, which UIMailControl sets right after creating the row.
 */
using UnityEngine;

public class UIMailItemControl:MonoBehaviour
{
	public MailMessages m_Messages;

	public UIMailControl m_UIMailControl;

	public UILabel m_SenderLabel;

	public UILabel m_TitelLabel;

	public UILabel m_DateLabel;

	public UILabel m_IsReadLabel;

	public UILabel m_NoReadLabel;

	public bool m_IsRead = false;

	void Start()
	{
		if (m_Messages != null)
		{
			m_SenderLabel.text = m_Messages.sender;
			m_TitelLabel.text = m_Messages.subject;
			m_DateLabel.text = m_Messages.send_time;

			if (m_IsRead)
			{
				m_IsReadLabel.gameObject.SetActive(true);
			}
			else
			{
				m_NoReadLabel.gameObject.SetActive(true);
			}
		}
	}

	public void OnDeleteMail()
	{
		// Deletion proceeds only when the confirmation returns true.
		UIMsgControl.s_UIMsgControl.setMsg("210069", true, delegate (bool obj)
			{
				if (obj)
				{
					m_UIMailControl.OnDeleteMail(m_Messages, this);
				}
			});
	}

	void OnClick()
	{
		m_IsReadLabel.gameObject.SetActive(true);
		m_NoReadLabel.gameObject.SetActive(false);
		// The old m_IsRead is passed before it is set to true, so the read list gains the id only
		// on the first click. The tip check that follows then counts this row as read.
		m_UIMailControl.OnSetMailLook(m_Messages, m_IsRead);

		m_IsRead = true;

		m_UIMailControl.OnCheckIsShowMailTip();
	}

	void OnDestroy()
	{
		m_Messages = null;
		m_UIMailControl = null;
		m_SenderLabel = null;
		m_TitelLabel = null;
		m_DateLabel = null;
		m_IsReadLabel = null;
		m_NoReadLabel = null;
	}
}
