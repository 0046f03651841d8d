/*
 * Row type for account entries held in StaticDataContainer. Its test method logs the leap_leaf and
 * password fields of the entry whose id is 9.
 */
using UnityEngine;

public class HttpAccount : StaticDataContainer<HttpAccount>, IStaticData
{
	public string leap_leaf;
	public string password;
	public string fb;
	public string twitter;
	public int lang;
	public string create_time;

	private static int startID = 9;

	public int id
	{
		get;
		set;
	}

	public static void test()
	{
		Debug.Log ("HttpAccount.test id:" + StaticDataContainer<HttpAccount>.get (startID).leap_leaf);
		Debug.Log ("HttpAccount.test value:" + StaticDataContainer<HttpAccount>.get (startID).password);
	}
}
