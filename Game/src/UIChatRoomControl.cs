/*
 * Runs a chat room window. Start replays the stored history from UIChatRoomNetControl.
 * OnSetMessage splits each line at the net control's separator into a sender name and text,
 * colours the lines alternately and adds a row per line under the table. OnSendMessage validates
 * the input, shows it locally and then sends it, clearing the input box in the send callback.
 * Changing channel destroys the rows; closing goes through the net control, and OnDestroy unlinks
 * this window from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIChatRoomControl : MonoBehaviour {
    public UIChatRoomNetControl m_UIChatRoomNetControl;
    public GameObject m_ChatObject;
	public UITable m_table;
	
	public UIInput m_ChatInput;
	public UIInput m_ChannelNo;
	
	public UILabel m_MainLebelNo;
	
	private int m_Colorint;
	private int m_Maxlimit;
	private List<GameObject> m_CahtObjList;
	private List<string> m_IconList;
	
    public UIChatRoomControl()
    {
        // Passed to OnCheckInputOverLimit as the maximum message length.
        m_Maxlimit = 60;
        m_CahtObjList = new List<GameObject>();
        m_IconList = new List<string>
        {
            "Avatar-Gazelle", "Avatar-Green Sheep"
        };
    }

    void Start () 
	{
        m_ChannelNo.value = m_UIChatRoomNetControl.ChannelNo.ToString();
        m_MainLebelNo.text = "[[FFFF00]" + m_UIChatRoomNetControl.ChannelNo + "[-]]";
		// History strings and times are read by the same index, so the time list must be at least
		// as long as the string list.
		for(int i = 0; i < m_UIChatRoomNetControl.m_ChatRoomStringList.Count;i++)
		{
			OnSetMessage(OnCreateMsg(m_UIChatRoomNetControl.m_ChatRoomStringList[i]),false, m_UIChatRoomNetControl.m_ChatRoomTimeList[i]);
        }

	}
	
	
	/// <summary>
	/// Activates the template before cloning so the copy is active. When the 30th row is added the
	/// oldest is destroyed, so at most 29 rows remain.
	/// </summary>
	UIChatRoomItemControl OnAddChild( GameObject in_Parent, GameObject in_Child )
    {
        in_Child.gameObject.SetActive( true );
        GameObject obj = NGUITools.AddChild( in_Parent, in_Child);
        m_CahtObjList.Add( obj );
        if( m_CahtObjList.Count >= 30 )
        {
            Destroy( m_CahtObjList[ 0 ] );
            m_CahtObjList.RemoveAt( 0 );
        }

        return obj.GetComponent<UIChatRoomItemControl>();
    }

	private string getNowTime()
	{
		// Closes the name colour, then adds a colon, a newline and the current 24-hour time in
		// green, e.g. ":[-]\n[00FF00]14:05 [-]".
		return ":[-]\n[00FF00]" + DateTime.Now.ToString("HH:mm ") + "[-]";
	}
	
	public void OnSetMessage(GetChat inGetChat, bool IsRemoveSelfName = false, string inTime = "")
	{
		string SelfName = PlayerData.s_PlayerData.Name;
		
        foreach( string line in inGetChat.chat_content )
        {
			
			// The name is everything before the first separator, and the text starts one character
			// after it. A line without the separator makes IndexOf return -1, and Substring then
			// throws.
			int pos=line.IndexOf( m_UIChatRoomNetControl.m_Substring );
			
			string name = line.Substring( 0, pos );
			
			// When requested, lines whose sender equals this player's name are skipped.
			if(IsRemoveSelfName)
			{
				if( name.Equals( PlayerData.s_PlayerData.Name) )
				{
					continue;
				}
			}
			
			// One colour per line, alternating yellow for even counts and orange for odd counts
			// across all calls; the tags it opens are closed by getNowTime or by the "[-]" on the
			// text.
			string TempColor = getTextColor();
			string NameText = inTime == string.Empty ? TempColor + name + getNowTime() : TempColor + name + inTime;
			string ChatText = TempColor + line.Substring( pos+1 ) + "[-]";
			
			UIChatRoomItemControl ChatItem = OnAddChild( m_table.gameObject, m_ChatObject);
			ChatItem.m_UIChatRoomControl = this;
			ChatItem.OnSetLabel(NameText, ChatText  );
            
			ChatItem.OnSetSendMailName(name);
			
		}

		// Repositions once, after all rows of this call have been added.
		m_table.repositionNow = true;
		m_table.Reposition();
		
	}
	
	string getSendMessage()
	{
		return m_ChatInput.value.Trim();
	}
	
	void OnReSetInput()
	{
		m_ChatInput.value = string.Empty;
	}
	
	GetChat OnCreateMsg( string inMsg )
	{
		GetChat gc = new GetChat();
		gc.chat_content = new string[]{inMsg};	
		return gc;
	}
	
	string getTextColor()
	{
		string ColorS = string.Empty;
		if(m_Colorint % 2 == 0)
		{
			ColorS = "[FFFF00]";
		}else
		{
			ColorS = "[FF9900]";
		}
	
		m_Colorint++;
		return ColorS;
	}
	
	public void OnSendMessage()
	{
		if(OnCheckMsg(getSendMessage()) == false)
		{
			return;	
		}
		
		// Runs after content validation; rejected sends keep the input text.
		if(m_UIChatRoomNetControl.OnCheckCanSend() == false)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210084");
			return;	
		}
		
		
		
		// Builds the same "name, separator, text" form that OnSetMessage parses.
		string SendMsg = PlayerData.s_PlayerData.Name + m_UIChatRoomNetControl.m_Substring + getSendMessage();
		
		
		// Shown locally at once, stamped with the current time, before the network send.
		OnSetMessage( OnCreateMsg( SendMsg ) );
		
		m_UIChatRoomNetControl.OnSendCaht(SendMsg, ()=>{ OnReSetInput();} );
		
	}
	
	/// <summary>
	/// Shows one message code for the first failing check and returns false; the input is already
	/// trimmed, so whitespace alone counts as empty.
	/// </summary>
	bool OnCheckMsg(string inMsg)
	{
		if(inMsg.Equals(string.Empty))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210075");
			return false;
		}
		
		
		if(Game.FilterTableStaticData.OnCheckInputOverLimit(inMsg, m_Maxlimit))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210080");
			return false;
		}
		
		if(Game.FilterTableStaticData.IsFilterWord(inMsg))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210072");
			return false;
		}
		
		return true;
	}


	
	public void OnChangeChannel()
	{
		// Convert.ToInt32 throws if the channel box holds non-numeric text.
		m_UIChatRoomNetControl.ChannelNo = Convert.ToInt32(m_ChannelNo.value);
		
		m_UIChatRoomNetControl.OnChangeChannel();
		
		// Only the rows are removed; history is not replayed for the new channel.
		foreach(var chatObj in m_CahtObjList)
		{
			Destroy(chatObj);
		}
		
		m_CahtObjList.Clear();
		
		m_MainLebelNo.text = "[[FFFF00]" + m_UIChatRoomNetControl.ChannelNo + "[-]]";
	}

    public void OnChangeMailUIsetName(string inName)
    {
        m_UIChatRoomNetControl.OnChangeMailUIsetName(inName);
        OnClose();
    }
	
	public void OnClose()
    {
        m_UIChatRoomNetControl.OnCloseChatRoom();
		Destroy( this.gameObject );
	}
    
    
    void OnDestroy()
    {
        // Clears the net control's back-reference to this window before this component drops its
        // own links.
        m_UIChatRoomNetControl.m_UIChatRoomControl = null;
        m_UIChatRoomNetControl = null;

        m_ChatObject = null;
        m_table = null;

        m_ChatInput = null;
        m_ChannelNo = null;

        foreach (GameObject o in m_CahtObjList)
        {
            Destroy(o);
        }
        m_CahtObjList.Clear();
    }

    public void OnChangeInput()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.Keyin, new Vector2(1.0f, 1.5f));
    }
}
