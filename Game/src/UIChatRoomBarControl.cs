/*
 * Shows the chat bar's queued messages one at a time in a small label, animated with a position
 * tween. The queue is m_ChatBarStringList on UIChatRoomNetControl. A looping coroutine shows its
 * head, slides it in from below and waits. If more messages are waiting it slides the head up and
 * removes it; the last message stays centred until another arrives. OnClearChatStringList_Label
 * skips a backlog straight to the newest message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIChatRoomBarControl : MonoBehaviour {
	public UIChatRoomNetControl m_UIChatRoomNetControl;
	
	private TweenPosition m_MiniChatWindowTween;
	
	public UILabel m_MiniChatWindowLabel;
	
	/// <summary>
	/// Offsets, in local units, of the positions above and below the resting position that the
	/// tweens move between.
	/// </summary>
	private float m_UpMove = 30;
	private float m_DownMove = 30;
	
	private Vector3 m_MiniChatWindowIndexPos = Vector3.zero;
	private Vector3 m_MiniChatWindowUpPos = Vector3.zero;
	private Vector3 m_MiniChatWindowDownPos = Vector3.zero;
	// Use this for initialization
	
	
	void Start () {

		m_MiniChatWindowTween = m_MiniChatWindowLabel.gameObject.GetComponent<TweenPosition>();
		
		m_MiniChatWindowIndexPos = m_MiniChatWindowTween.transform.localPosition;
		
		// Disabled so the tween does not play with its own settings before the coroutine sets from
		// and to.
		m_MiniChatWindowTween.enabled = false;
		
		m_MiniChatWindowUpPos = m_MiniChatWindowIndexPos + new Vector3(0,m_UpMove,0);
		m_MiniChatWindowDownPos = m_MiniChatWindowIndexPos - new Vector3(0,m_DownMove,0);
		
		// Started by name, because the string form of StopCoroutine used in
		// OnClearChatStringList_Label only stops coroutines started this way.
		StartCoroutine("OnRunMiniChatWindow");
		
	}
	
	public void OnClearChatStringList_Label()
	{
		int MsgCount = m_UIChatRoomNetControl.m_ChatBarStringList.Count;
		
		// With two or more queued, shows only the last, empties the queue and restarts the loop,
		// which resets IsDeadline; the loop then idles until a new message arrives.
		if(MsgCount > 1)
		{
			StopCoroutine("OnRunMiniChatWindow");
			
			m_MiniChatWindowLabel.text = m_UIChatRoomNetControl.m_ChatBarStringList[MsgCount - 1];
			
			m_UIChatRoomNetControl.m_ChatBarStringList.Clear();
			
			OnChangeTweenDownToCenter();
			
			StartCoroutine("OnRunMiniChatWindow");
		}
	
	}
	
	IEnumerator OnRunMiniChatWindow()
	{
		
		// True while the shown message is the only one queued: it is neither removed nor slid in
		// again. With [A], A slides in and stays; when B arrives A slides up after 2 s and is
		// removed 1.2 s later, then B slides in.
		bool IsDeadline = false;
		
		while (true)
		{
			if(m_UIChatRoomNetControl.m_ChatBarStringList.Count > 0)
			{
				m_MiniChatWindowLabel.text = m_UIChatRoomNetControl.m_ChatBarStringList[0];
				
				if(IsDeadline == false)
				{
					OnChangeTweenDownToCenter();	
				}
				
				
				yield return new WaitForSeconds(2);
				
				if(m_UIChatRoomNetControl.m_ChatBarStringList.Count > 1)
				{
					OnChangeTweenCenterToUp();	
					
					IsDeadline = false;
				}
				else
				{
					IsDeadline = true;
				}
				
				yield return new WaitForSeconds(1.2f);
				
				if(IsDeadline == false)
				{
					// Guards RemoveAt against a queue that was emptied during the waits.
					if(m_UIChatRoomNetControl.m_ChatBarStringList.Count != 0)
					{
						m_UIChatRoomNetControl.m_ChatBarStringList.RemoveAt(0);
					}
				}
				
			}
			
			
			
			// Polls every 0.2 s while idle.
			yield return new WaitForSeconds(0.2f);
		}
		
	}
	
	void OnChangeTweenDownToCenter()
	{
		// ResetToBeginning before Play restarts the slide from its start even if a previous slide
		// is still running.
		m_MiniChatWindowTween.from = m_MiniChatWindowDownPos;
		m_MiniChatWindowTween.to = m_MiniChatWindowIndexPos;
		m_MiniChatWindowTween.ResetToBeginning();
		m_MiniChatWindowTween.Play();
		
	}
	
	void OnChangeTweenCenterToUp()
	{
		m_MiniChatWindowTween.from = m_MiniChatWindowIndexPos;
		m_MiniChatWindowTween.to = m_MiniChatWindowUpPos;
		m_MiniChatWindowTween.ResetToBeginning();
		m_MiniChatWindowTween.Play();
		
	}
}
