using System;
using UnityEngine;

/// <summary>
/// The message box of a scene: a label and OK, Yes and No buttons on a box that is shown for a
/// message and hidden when it is answered. Set as s_UIMsgControl when it wakes, so each scene that
/// shows messages holds one, made before the objects that show a message as they wake.
/// </summary>
public class UIMsgControl : MonoBehaviour
{
	public static UIMsgControl s_UIMsgControl;

	public GameObject m_MsgBox;
	public UILabel m_MsgLabel;
	public GameObject m_BtnOK;
	public GameObject m_BtnYes;
	public GameObject m_BtnNo;

	private Action<bool> m_Callback;

	void Awake()
	{
		s_UIMsgControl = this;

		OnSetButton(m_BtnOK, true);
		OnSetButton(m_BtnYes, true);
		OnSetButton(m_BtnNo, false);
		m_MsgBox.SetActive(false);
	}

	void OnSetButton(GameObject inButton, bool inAnswer)
	{
		UIEventListener _listener = inButton.GetComponent<UIEventListener>();
		if (_listener == null)
		{
			_listener = inButton.AddComponent<UIEventListener>();
		}
		_listener.onClick = (GameObject go) => OnAnswer(inAnswer);
	}

	/// <summary>
	/// Shows inMsg, a Localization key or a text shown as it is. With inIsYesNo, Yes answers
	/// inCallback true and No false; else OK answers true. A new message replaces the one shown,
	/// and its callback. inFlag changes nothing: it is true only where the answer quits or ends
	/// the round (210138, 210127, 210155), and every box closes only through its buttons.
	/// </summary>
	public void setMsg(string inMsg, bool inIsYesNo = false, Action<bool> inCallback = null, bool inFlag = false)
	{
		m_MsgLabel.text = Localization.Get(inMsg);
		m_BtnOK.SetActive(!inIsYesNo);
		m_BtnYes.SetActive(inIsYesNo);
		m_BtnNo.SetActive(inIsYesNo);
		m_Callback = inCallback;
		m_MsgBox.SetActive(true);
	}

	/// <summary>
	/// Hides the box before the callback runs, so a callback may show the next message.
	/// </summary>
	void OnAnswer(bool inAnswer)
	{
		Action<bool> _callback = m_Callback;
		m_Callback = null;
		m_MsgBox.SetActive(false);

		if (_callback != null)
		{
			_callback(inAnswer);
		}
	}
}
