/*
 * Read view for one mail. OnSetContent fills the labels and keeps the message, so OnReSend can
 * open the send view addressed to its sender.
 */
using UnityEngine;

public class UIMailLookControl:MonoBehaviour
{
    public UIMailControl m_UIMailControl;

	public UILabel m_SenderLabel;

	public UILabel m_TitelLabel;

	public UILabel m_ContentLabel;

   	MailMessages m_Messages;

	public void OnSetContent(MailMessages InMessages)
	{
        m_Messages = InMessages;
		m_SenderLabel.text = InMessages.sender;
		m_TitelLabel.text = InMessages.subject;
		m_ContentLabel.text = InMessages.content;
	}

	public void OnReSend()
	{
		m_UIMailControl.OnSetSendMailName(m_Messages.sender);
	}
}
