/*
 * Creates the treasury panel under AnchorCenter on demand and links it back to this controller;
 * opening it also resets Player_Move's OpenUI and UIName.
 */
using UnityEngine;
using Game;

public class UITreasuryControl : MonoBehaviour 
{
	// 取得UITreasuryGetItem Script
	public UITreasuryGetItem m_UITreasuryGetItem;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnLoadResourcesUI()
	{
		// A destroyed panel compares equal to null, so opening again after closing builds a new
		// one.
		if(m_UITreasuryGetItem == null)
		{
			GameObject sTreasuryObj = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Treasury/UITreasury") as GameObject);
			m_UITreasuryGetItem = sTreasuryObj.GetComponent<UITreasuryGetItem>();
			m_UITreasuryGetItem.m_UITreasuryControl = this;
		}
	}

	// 開啟庫房
	public void OnTreasuryUI()
	{
		OnLoadResourcesUI();
		Player_Move.OpenUI = false;
		Player_Move.UIName = string.Empty;
	}
}
