/*
 * Scripted client that logs in through HttpCache, or registers first and then optionally logs in.
 * It records each request's send time so replies can log their round-trip time. Update waits for a
 * token and then runs initBot once. getParameter builds the Param object for each request type.
 * processResponse keeps mail ids and the last chat id from replies, and later parameter objects
 * read them back.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HttpBot : MonoBehaviour
{
	public string token = string.Empty;
	public string account = "testuser1";
	public string password = "YOUR_PASSWORD";
	string nickName = string.Empty;
	private bool updateFinish = false;
	/// <summary>
	/// Send time per request type, read by printTimeLog. A second request of the same type
	/// overwrites the first time.
	/// </summary>
	private Dictionary<HttpRequestInfoTYPE, float> startTimeData;
	/// <summary>
	/// Mail ids from the latest inbox reply, used to pick targets for SetMsgRead and DeleteMsg.
	/// </summary>
	private List<int> mailID;
	int last_character_chat_id;
	int channelNo = 1;
	string sendMailReceiver="testuser2";
	private bool autoRegister = false;

	int ONE_DAY_SECONDS = 86400;
	int ONE_HOUR_SECONDS = 3600;
	int ONE_MINUTE_SECONDS = 60;

	bool needLogin = true;


	void Awake()
	{
		startTimeData = new Dictionary<HttpRequestInfoTYPE, float> ();
		mailID = new List<int> ();
	}

	void Start()
	{
		// 註冊类型不需要在遊戲start時登入,只有登入流程才會執行此方法
		if (!autoRegister) 
		{
			login ();
		}
	}

	public void setLoginInfo(string account,string password)
	{
		this.account = account;
		this.password = password;
	}

    public void register(bool loginAfterRegister)
	{
		// Set before the request, so a Start that has not yet run skips its own login.
		autoRegister = true;
		needLogin = loginAfterRegister;
		startTimeData[HttpRequestInfoTYPE.RegisterAccount] = Time.time;
		Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.RegisterAccount, getParameter(HttpRequestInfoTYPE.RegisterAccount), 
			(HttpRequestInfoTYPE type, IDynamicData obj) => {
			printTimeLog (type);
			RegisterAccount rd = obj as RegisterAccount;
			// Register is sent with an empty account and password, so the login credentials come
			// from the server reply.
			this.account = rd.account;
			this.password = rd.password;
			if(needLogin)
			{
				login ();
			}
		},true);
	}
	
	void login()
	{
		startTimeData[HttpRequestInfoTYPE.AccountLogin] = Time.time;
		Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.AccountLogin, getParameter(HttpRequestInfoTYPE.AccountLogin), (HttpRequestInfoTYPE type, IDynamicData obj) => {
			printTimeLog (type);
			AccountLogin al = obj as AccountLogin;
			token = al.token;
			// Requires a SceneBot component on the same GameObject.
			gameObject.GetComponent<SceneBot>().loginSuccessCount++;
		},true);
	}

	void Update()
	{
		// Polls each frame until login stores a token, then runs initBot exactly once.
		if(updateFinish==false && !token.Equals(string.Empty))
		{
			initBot();
			updateFinish=true;
		}
	}

	private IEnumerator addRequestSchedule(HttpRequestInfoTYPE type,float repeatTime)
	{
		bool hasNextStep = true;
		// hasNextStep is never cleared, so this repeats every repeatTime seconds until the
		// coroutine is stopped or its object is disabled or destroyed.
		while(hasNextStep)
		{
			startTimeData[type] = Time.time;
			Singleton<HttpCache>.Instance.request(type, getParameter(type), (HttpRequestInfoTYPE t, IDynamicData obj) => {
				printTimeLog (t);
				processResponse (t, obj);
			});
			yield return new WaitForSeconds (repeatTime);
		}
	}

	private void printTimeLog(HttpRequestInfoTYPE type)
	{
		if (HttpConfig.enableBotLog) {
			// Example: a request sent at Time.time 10.0 and handled at 10.4 logs "0.4s". Time.time
			// advances per frame, so the value is only as fine as the frame rate.
			Debug.Log (type + " time:" + (Time.time - startTimeData [type]) + "s");
		}
	}

	private void initBot()
	{
	}

	private void processResponse(HttpRequestInfoTYPE t,IDynamicData obj)
	{
		if (t == HttpRequestInfoTYPE.GetMsgInbox) 
		{
			GetMsgInbox data = obj as GetMsgInbox;
			// The list is replaced, not merged, with the ids from the requested page.
			mailID.Clear ();
			foreach (MailMessages item in data.messages) {
				mailID.Add (item.id);
			}
		} 
		else if (t == HttpRequestInfoTYPE.GetChat) 
		{
			GetChat data = obj as GetChat;
			// Fed back into the next GetChat parameters.
			last_character_chat_id = data.last_character_chat_id;
		}
	}

	private Param getParameter(HttpRequestInfoTYPE type)
	{
		// A random generator is created on each call and only used to pick mail ids.
		System.Random mRandom = new System.Random();
		Param param = null;
		if (type == HttpRequestInfoTYPE.RegisterAccount) 
		{
			param = new PRegisterAccount{
				account = String.Empty,
				password = String.Empty
			};
		} 
		else if (type == HttpRequestInfoTYPE.AccountLogin) 
		{
			param = new PAccountLogin{
				account = account,
				password=password
			};
		}
		else if(type==HttpRequestInfoTYPE.PasswordUpdate)
		{
			param = new PPasswordUpdate{
				account = account,
				passwd_old = password,
				passwd_new = password
			};
		}  
		else if (type == HttpRequestInfoTYPE.SetLang) 
		{
			PSetLang ps = new PSetLang ();
			ps.lang = 0;
			param = ps;
		}  
		else if (type == HttpRequestInfoTYPE.SetCharacterName) 
		{
			PSetCharacterName ps = new PSetCharacterName ();
			// Each SetCharacterName request generates a fresh nickname, and Chat content reuses
			// the most recent one.
			nickName = Utility.getRandomString(12,true);
			ps.nickname = nickName;
			param = ps;
		}  
		else if (type == HttpRequestInfoTYPE.SendMsg) 
		{
			param = new PSendMsg{
				receiver_name = sendMailReceiver,
				subject = "SendMsgTest",
				content = "SendMsgTest Content"
			};
		}  
		else if (type == HttpRequestInfoTYPE.GetMsgInbox) 
		{
			param = new PGetMsgInbox{
				page_no = 1,
				page_size = 10
			};
		}  
		else if (type == HttpRequestInfoTYPE.SetMsgRead) 
		{
			param = new PSetMsgRead{
				msg_id = mailID.Count>0?mailID[mRandom.Next(mailID.Count)]:0
			};
		}  
		else if (type == HttpRequestInfoTYPE.DeleteMsg) 
		{
			param = new PDeleteMsg{
				character_mail_id = mailID.Count>0?mailID[mRandom.Next(mailID.Count)]:0
			};
		}  
		else if (type == HttpRequestInfoTYPE.GetChat) 
		{
			PGetChat ps = new PGetChat ();
			ps.channel = 0;
			ps.last_character_chat_id = last_character_chat_id;
			ps.channelNo = channelNo;
			param = ps;
		}  
		else if (type == HttpRequestInfoTYPE.Chat) 
		{
			PChat ps = new PChat ();
			ps.channel = 0;
			ps.channelNo = channelNo;
			ps.content = nickName + ":Hi everybody." + System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");
			param = ps;
		}  
		else if (type == HttpRequestInfoTYPE.GetCharacter) 
		{
			param = new PGetCharacter{
				nickname = "n"
			};
		}  
		else if (type == HttpRequestInfoTYPE.SetCharacter) 
		{
			param = new PSetCharacter{
				spirit = 11,
				total_spirit = 111,
				medal = 1,
				prayer = 3,
				use_model = 1
			};
		}  
		else if (type == HttpRequestInfoTYPE.GetPrayersByChurch) 
		{
			PGetPrayersByChurch pp = new PGetPrayersByChurch ();
			pp.church_id = 0;
			pp.page_no = 1;
			pp.page_size = 10;
			param = pp;
		}  
		else if (type == HttpRequestInfoTYPE.Pray) 
		{
			PPray pp = new PPray ();
			pp.church_id = 0;
			pp.language = "tw";
			pp.content = "I pray for you,for honor,for glory in all my life";
			param = pp;
		}  
		else if (type == HttpRequestInfoTYPE.GetWorship) 
		{
			// These types return null; HttpCache.request then sends an empty Param carrying the
			// cache's token.
			param = null;
		}  
		else if (type == HttpRequestInfoTYPE.Broadcast) 
		{
			param = null;
		}  
		else if (type == HttpRequestInfoTYPE.Marquee) 
		{
			param = null;
		}  
		else if (type == HttpRequestInfoTYPE.GetFriendList) 
		{
			param = null;
		} 
		else if (type == HttpRequestInfoTYPE.NewFriend) 
		{
			param = new PNewFriend{
				nickname = "testuser1"
			};
		}  
		else if (type == HttpRequestInfoTYPE.DeleteFriend) 
		{
			param = new PDeletelFriend{
				nickname = "testuser1"
			};
		}  
		else if (type == HttpRequestInfoTYPE.GetPrayerListByNickname) 
		{
			param = new PGetPrayerListByNickname{
				nickname = "testuser1",
				page_no = 1,
				page_size = 5,
				language = "tw"
			};
		}  
		else if (type == HttpRequestInfoTYPE.SavePersonalInfo) 
		{
			param = new PSavePersonalInfo{
				nickname = "testuser1",
				church_name = "church1",
				group_name = "group1",
				self_introduction = "introduction1"
			};
		} 
		else if (type == HttpRequestInfoTYPE.GetPersonalInfo) 
		{
			param = new PGetPersonalInfo{
				nickname = "testuser1"
			};
		}
		else if (type == HttpRequestInfoTYPE.MtGetKey)
		{
			param=new PMtGetKey();
		}
		else if(type == HttpRequestInfoTYPE.MtSetHighestScore)
		{
			param=new PMtSetHighestScore();
		}
		else if(type == HttpRequestInfoTYPE.MtGetFriendScore)
		{
			param=new PMtGetFriendScore();
		}
		// Any parameter object built here gets the bot's token, which stays empty until login
		// completes.
		if (param != null) 
		{
			param.token = token;
		}
		return param;
	}
}
