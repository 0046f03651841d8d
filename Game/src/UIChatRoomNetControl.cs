/*
 * Keeps the church chat in sync with the server. Update counts down five seconds, sends one
 * GetChat request and waits for its reply before counting again. Replies feed a 30-slot history
 * with local timestamps for the chat room, plus colour-tagged lines for the chat bar. Sending goes
 * through OnSendCaht with a five-second cooldown, and the channel number is persisted in
 * PlayerData.ChatNo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIChatRoomNetControl : MonoBehaviour {
	public UIChatRoomControl m_UIChatRoomControl;
	public UIChatRoomBarControl m_UIChatRoomBarControl;
	public List<string> m_ChatBarStringList = new List<string>();
	public List<string> m_ChatRoomStringList = new List<string>();
	public List<string> m_ChatRoomTimeList = new List<string>();
	public string m_Substring = "#";
	
	public SceneChurch m_SceneChurch;
	private int m_Colorint;
	private int m_ChannelNo = 1;
	
	private int m_Channel;
	private int theChannelMin = 1;
	private int theChannelMax = 99;
	private int m_last_character_chat_id = 0;
	
	private float m_SendTime;
	private float m_SendWaitTime = 5f;
	private float m_NowQueryTime;
	private float m_QueryTime = 5f;
	private bool IsRun = true;
	public int Channel{
		set{
			m_Channel = value;
		}
		get{
			return m_Channel;
		}
	}
	public int ChannelNo{
		set{
			m_ChannelNo = value;
		}
		get{
			return m_ChannelNo;
		}
	}
	
	void Awake () {
		m_UIChatRoomBarControl = GameObject.Find("UIChatBar").GetComponent<UIChatRoomBarControl>();
		m_UIChatRoomBarControl.m_UIChatRoomNetControl = this;
		int inNO = PlayerData.s_PlayerData.ChatNo;
		// A stored ChatNo of 0 or below falls back to channel 1, which is written back.
		if(inNO > 0){
			ChannelNo = inNO;	
		}else{
			ChannelNo = 1;
			PlayerData.s_PlayerData.ChatNo = ChannelNo;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Both histories are seeded with localized message 210114 before the first poll.
		GetChat _GetChat = new GetChat ();
		_GetChat.chat_content = new string[]{Localization.Get("210114")};
		OnSaveChatRoomMsg(_GetChat);
		OnSaveChatBarMsg (_GetChat);
		m_NowQueryTime = m_QueryTime;
	}
	
	public void OnLoadUIChatRoom(){
		if(m_UIChatRoomControl == null){
			m_UIChatRoomControl = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load( "Prefab/ChatRoom/UIChatRoom" ) as GameObject).GetComponent<UIChatRoomControl>();
			m_UIChatRoomControl.m_UIChatRoomNetControl = this;
		}
	}
	
	IEnumerator OnRunAutoQuery(){ 
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		// IsRun is false while a request is outstanding, so at most one poll is in flight. Both
		// reply branches set it back to true, which restarts the five-second countdown.
		if(m_NowQueryTime > 0 && IsRun){
			m_NowQueryTime -=Time.deltaTime;	
		}else if(m_NowQueryTime <0  && IsRun){
			IsRun = false;
			m_NowQueryTime = m_QueryTime;
			OnQueryChat();
		}
	}
	
	public void OnSendCaht(string inChat,System.Action inCallBack){
		PChat _PChat = new PChat();
		_PChat.channel = Channel;
		_PChat.channelNo = ChannelNo;
		_PChat.content = inChat;
		_PChat.receive_name = string.Empty;
		HttpCache.Instance.request(HttpRequestInfoTYPE.Chat, _PChat, (_HttpRequestInfoTYPE,_IDynamicData)=> {
			Chat _Chat = _IDynamicData as Chat;
			if(_Chat.getErrorCode() != ERROR_CODE.SUCCESS){
				UIMsgControl.s_UIMsgControl.setMsg("210085",false);
				Debug.Log("GetChat : "+_Chat.getLog());
			} else {
				// The cooldown starts only after the server accepts the message, and inCallBack
				// runs only on success. Failures show message 210085.
				OnSetSendTime();
				inCallBack.Invoke();
			}
		}, true);
	}
	string getNowTime(){
		// Closes the previous colour tag and starts a green line with hour and minute, for example
		// ":[-]\n[00FF00]14:05 [-]".
		return ":[-]\n[00FF00]"+System.DateTime.Now.ToString("HH:mm ")+"[-]";
	}
	public void OnQueryChat(){
		PGetChat _PGetChat = new PGetChat ();
		_PGetChat.channel = Channel;
		_PGetChat.channelNo = ChannelNo;
		// Sends the id from the previous reply, which is 0 at start and after OnChangeChannel.
		_PGetChat.last_character_chat_id = m_last_character_chat_id;
		HttpCache.Instance.request(HttpRequestInfoTYPE.GetChat, _PGetChat, (_HttpRequestInfoTYPE,_IDynamicData)=> {
			GetChat _GetChat = _IDynamicData as GetChat;
			
			if(_GetChat.getErrorCode() != ERROR_CODE.SUCCESS){
				Debug.Log("GetChat : "+_GetChat.getLog());
				IsRun = true;
			}else{
				m_last_character_chat_id = _GetChat.last_character_chat_id;
				if(m_UIChatRoomControl != null){
					m_UIChatRoomControl.OnSetMessage(_GetChat);
				}
				OnSaveChatRoomMsg(_GetChat);
				OnSaveChatBarMsg (_GetChat);
				IsRun = true;
			}
		}, false);
	}
	
	private void OnSaveChatRoomMsg(GetChat inGetChat){
		foreach(string _string in inGetChat.chat_content){
			m_ChatRoomStringList.Add(_string);
			m_ChatRoomTimeList.Add(getNowTime());
			// Adding the 30th entry brings the count to 30 and removes the oldest, so each list
			// holds at most 29 entries after an add.
			if(m_ChatRoomStringList.Count >=30){
				m_ChatRoomStringList.RemoveAt(0);
			}
			if(m_ChatRoomTimeList.Count >=30){
				m_ChatRoomTimeList.RemoveAt(0);
			}
		}
	
	}
	private void OnSaveChatBarMsg(GetChat inGetChat){
		foreach(string _string in inGetChat.chat_content){
			// Text before the first # becomes the name and the rest becomes the message, so
			// "Ann#hi" gives "[FFFF00]Ann: [-][FFFF00]hi[-]". Each entry is expected to contain
			// the separator, since IndexOf returns -1 otherwise.
			int pos = _string.IndexOf(m_Substring);
			string _textColor = getTextColor();
			string _name = _textColor + _string.Substring(0,pos)+": "+"[-]";
			string _text = _textColor+_string.Substring(pos+1)+"[-]";
			m_ChatBarStringList.Add(_name+_text);
		}
	
	}
	private string getTextColor(){
		string _Return = string.Empty;
		// Alternates yellow and orange by call count. The count is never reset, so colours keep
		// alternating across replies.
		if(m_Colorint%2 ==0){
			_Return = "[FFFF00]";
		}else{
			_Return = "[FF9900]";
		}
		m_Colorint++;
		return _Return;
	}
	
	public void OnChangeMailUIsetName(string inName){
		m_SceneChurch.OnSetSendMailName(inName);
	}
	//更換頻道
	public void OnChangeChannel(){
		m_ChatRoomStringList.Clear();
		m_ChatRoomTimeList.Clear();
		m_UIChatRoomBarControl.OnClearChatStringList_Label();
		m_last_character_chat_id = 0;
		PlayerData.s_PlayerData.ChatNo = ChannelNo;
	}
	//計時器
	public bool OnCheckCanSend(){
		// m_SendTime starts at 0, so sending is also refused during the first five seconds; at
		// Time.time 3, for example, the check 3 > 5 fails.
		if(Time.time >(m_SendWaitTime+m_SendTime)){
			return true;	
		}
		return false;
	}
	
	public void OnSetSendTime(){
		m_SendTime = Time.time;
	}
	
	public void OnCloseChatRoom(){
		m_UIChatRoomBarControl.OnClearChatStringList_Label();
	}
}
