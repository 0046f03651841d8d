/*
 * Clickable prayer list entry. The first click loads the "UIPray look" prefab under AnchorCenter,
 * links it back to this item and copies one prayer from the list. Later clicks do nothing while
 * that panel reference is still set.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

public class UIPrayItemLook : MonoBehaviour
{
	#region Member
	public UIPrayList m_UIPrayList;
	public UIPrayLook m_UIPrayLook;
	public GetReward m_GetReward;
	public string _ClickPrayName = null;
	public List<Prayers> GetItemConent = new List<Prayers>();
	#endregion

	void Start ()
	{
		m_GetReward = GetComponent<GetReward>();
		if (m_GetReward == null) {
			m_GetReward = this.gameObject.AddComponent<GetReward> ();
		}
		
	}

	void Update ()
	{

	
	}

	void OnClick()
	{
		_ClickPrayName = gameObject.name;
				
		if (m_UIPrayLook == null)
		{
			m_UIPrayLook = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Pray/UIPray look") as GameObject).GetComponent<UIPrayLook>();
			m_UIPrayLook.m_UIPrayItemLook = this;
			// The object's name must parse as an int and be a valid index into PrayersContent.
			// Otherwise int.Parse or the list indexer throws.
			getContent(int.Parse(gameObject.name));
		}
	}

	public void getContent(int seq)
	{

		// Clearing first keeps exactly one prayer in the list.
		GetItemConent.Clear();

		GetItemConent.Add(m_UIPrayList.PrayersContent[seq]);
	}

	/// <summary>
	/// Forwards the name to the owning list.
	/// </summary>
	public void OnChangeMailUIsetName(string inName)
	{
        m_UIPrayList.OnChangeMailUIsetName(inName);
	}
}
