/*
 * Language buttons for the first login. Each button sets Localization.language and the popup list
 * value to the same name, so the two stay in step.
 */
using UnityEngine;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIFirstLogin:MonoBehaviour
{
	public UIPopupList m_langlist;

	void Start()
	{
	}

	void Update()
	{
	}

	public void BtnEnglish()
	{
		Localization.language = "English";

		m_langlist.value = "English";
	}

	public void BtnTw()
	{
		Localization.language = "繁體中文";

		m_langlist.value = "繁體中文";
	}

	public void BtnChina()
	{
		Localization.language = "简体中文";

		m_langlist.value = "简体中文";
	}
}
