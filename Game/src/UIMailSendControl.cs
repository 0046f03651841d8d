/*
 * Sends a player mail from three input fields. OnSendMail first asks the mail network control
 * whether sending is allowed, then asks for confirmation. On a yes, it builds a trimmed message,
 * checks it and passes it to UIMailControl. OnCheckMsg shows the message for the first rule that
 * fails and returns false.
 */
using UnityEngine;

public class UIMailSendControl : MonoBehaviour {

	public UIMailControl    m_UIMailControl;

	public UIInput			Name_Input;				//收件人名稱
	public UIInput			Title_Input;			//標題
	public UIInput			Content_Input;			//內文

	//限制字數
	int						m_ReceiverLimitCount = 18;	//收件人名稱才則字數
	int						m_SubjectLimitCount = 20;	//標題才則字數
	int						m_ContentLimitCount = 360;	//內文才則字數

	public void OnSendMail()
	{
		if(m_UIMailControl.m_UIMailNetControl.OnCheckCanSend() == false)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210084");
			return;
		}

		UIMsgControl.s_UIMsgControl.setMsg("210070", true, (Ans)=>
		{
			if( Ans == true)
			{
				// The inputs are read when the yes arrives, not when OnSendMail was called.
				PSendMsg	tmp_SendMsg = OnGetSendMailMsg();
				if(OnCheckMsg(tmp_SendMsg) == true)
				{
					m_UIMailControl.OnSendMail(tmp_SendMsg);
				}
			}
		});

	}

	public void OnResetSendMsg()
	{
		Name_Input.value = "";
		Title_Input.value = "";
		Content_Input.value = "";
	}

	public void OnSetSendMailName(string inName)
	{
		Name_Input.value = inName;
		Title_Input.value = "";
		Content_Input.value = "";
	}

	PSendMsg OnGetSendMailMsg()
	{
		PSendMsg				outSenMsg = new PSendMsg();

		// Trim makes a field of only spaces count as empty in OnCheckMsg.
		outSenMsg.receiver_name = Name_Input.value.Trim();
		outSenMsg.subject =	Title_Input.value.Trim();
		outSenMsg.content =	Content_Input.value.Trim();

		return	outSenMsg;
	}

	bool OnCheckMsg(PSendMsg	inMsg)
	{
		//收件人為null
		if(inMsg.receiver_name.Equals(""))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210073");
			return	false;
		}

		//標題為null
		if(inMsg.subject.Equals(""))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210074");
			return	false;
		}

		//信文為null
		if(inMsg.content.Equals(""))
		{
			UIMsgControl.s_UIMsgControl.setMsg("210075");
			return	false;
		}

		//查詢自已
		if(inMsg.receiver_name.Equals(PlayerData.s_PlayerData.Name) == true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210082");
			return	false;
		}

		//過多字數
		if(Game.FilterTableStaticData.OnCheckInputOverLimit(inMsg.receiver_name,	m_ReceiverLimitCount) == true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210078");
			return	false;
		}

		//過多字數
		if(Game.FilterTableStaticData.OnCheckInputOverLimit(inMsg.subject,	m_SubjectLimitCount) == true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210079");
			return	false;
		}

		//過多字數
		if(Game.FilterTableStaticData.OnCheckInputOverLimit(inMsg.content,	m_ContentLimitCount)== true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210080");
			return	false;
		}

		//敏感字過濾
		if(Game.FilterTableStaticData.IsFilterWord(inMsg.subject) == true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210071");
			return	false;
		}

		//敏感字過濾
		if(Game.FilterTableStaticData.IsFilterWord(inMsg.content) == true)
		{
			UIMsgControl.s_UIMsgControl.setMsg("210072");
			return	false;
		}

		return	true;
	}
//end Class	
}
