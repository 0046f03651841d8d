/*
 * One chat row: it shows a name and a message, remembers the sender's name, and on click passes
 * that name to the chat window, which forwards it to the mail UI and closes.
 */
using UnityEngine;

public class UIChatRoomItemControl : MonoBehaviour {
	public UILabel m_NameLabel;
	public UILabel m_ChatLabel;
	public GameObject m_UIMailIcon;
	public UIChatRoomControl m_UIChatRoomControl;
	
	private string m_theName;
	
	public void OnSetLabel(string inName, string inCaht)
	{
		m_NameLabel.text = inName;
		m_ChatLabel.text = inCaht;
		m_UIMailIcon.gameObject.SetActive(true);
	}
	
	public void OnSetSendMailName(string inName)
	{
		m_theName = inName;
	}
	
	public void OnClick()
	{
		m_UIChatRoomControl.OnChangeMailUIsetName(m_theName);
	}
	
	void OnDestroy()
	{
		m_UIMailIcon = null;
		m_NameLabel = null;
		m_ChatLabel = null;
		m_UIChatRoomControl = null;
	}
}
