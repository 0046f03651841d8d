/*
 * Shows or hides the mail tip object according to IsShow.
 */
using UnityEngine;

public class UIMailTipControl : MonoBehaviour {
	
	public GameObject	m_MailTipObj;

	public void OnIsShowTip(bool IsShow)
	{
		m_MailTipObj.SetActive(IsShow);
	}
}
