/*
 * Spawns HttpBot components on the "HttpScript" object, each logging in with a stored HttpAccount
 * or registering when none remain. The botNum bots are made either all at once in Start or one per
 * loginTimeInterval in Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneBot : SceneCommon
{
	public bool loginAfterRegister;
	public int botNum = 1;
	public int loginSuccessCount;
	public float botTime;
	public float loginTimeInterval = 0.5f;
	public bool createInTheBegining = true;
	private Dictionary<int, object> accounts;
	private float previousLoginTime;

	public override void Awake()
	{
		base.Awake();
		accounts = StaticDataContainer<HttpAccount>.getAll();
		previousLoginTime = Time.time;
	}

	// Use this for initialization
	void Start () {
		if ( !createInTheBegining )
		{
			return;
		}
		// This loop drains botNum to 0, so the timed path in Update creates no more.
		while ( botNum > 0 )
		{
			createBot();
			botNum--;
		}
	}
	
	// Update is called once per frame
	public void Update() {
		
		botTime += Time.deltaTime;
		if ( botNum > 0 && botTime - previousLoginTime > loginTimeInterval )
		{
			createBot();
			previousLoginTime = botTime;
			botNum--;
		}
	}
	
	private HttpAccount pop()
	{
		// Takes the first entry in enumeration order, removes it and returns at once, so the
		// enumerator never advances after the change; returns null when empty.
		foreach(var pair in accounts)
		{
			HttpAccount tHttpAccount = pair.Value as  HttpAccount;
			accounts.Remove(pair.Key);
			return tHttpAccount;
		}
		return null;
	}
	
	private void createBot()
	{
		GameObject tHttpScript = GameObject.Find("HttpScript");
		HttpBot tHttpBot = tHttpScript.AddComponent<HttpBot>();
		if (accounts != null && accounts.Count > 0)
		{
			HttpAccount tHttpAccount = pop();
			tHttpBot.setLoginInfo(tHttpAccount.leap_leaf, tHttpAccount.password);
		}
		else
		{
			tHttpBot.register(loginAfterRegister);
		}
	}
}
