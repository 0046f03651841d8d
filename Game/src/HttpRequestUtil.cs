using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the requests of HttpCache to the server and hands each answer back to it; also
/// downloads textures. Added to the object "HttpScript" by SceneCommon.
/// </summary>
public class HttpRequestUtil : MonoBehaviour
{
	public static HttpRequestUtil instance;

	private void Awake()
	{
		instance = this;
	}

	public void post(HttpRequestInfoTYPE type, string relativePath, string json, Action<HttpRequestInfoTYPE, IDynamicData> callback, bool showConnectUI)
	{
		StartCoroutine(postRequest(type, HttpConfig.apiURL + relativePath, json, callback));
	}

	private IEnumerator postRequest(HttpRequestInfoTYPE type, string url, string json, Action<HttpRequestInfoTYPE, IDynamicData> callback)
	{
		if (HttpConfig.enablePostInfoLog)
		{
			Debug.Log("HttpRequestUtil.post " + type + " " + url + " " + json);
		}

		WWW www = new WWW(url, Encoding.UTF8.GetBytes(json));

		yield return www;

		// A request that fails on the way gets no answer, so no callback.
		if (www.error != null)
		{
			Debug.LogError("HttpRequestUtil.post " + type + " " + url + " fail,error:" + www.error);
			yield break;
		}

		if (HttpConfig.enableResultLog)
		{
			Debug.Log("HttpRequestUtil.result " + type + " " + www.text);
		}

		HttpCache.Instance.processResponse(type, www.text, callback);
	}

	public void GetTexture(string url, Action<Texture2D> callback)
	{
		StartCoroutine(getTexture(url, callback));
	}

	private IEnumerator getTexture(string url, Action<Texture2D> callback)
	{
		WWW www = new WWW(url);

		yield return www;

		if (www.error != null)
		{
			Debug.LogError("HttpRequestUtil.GetTexture " + url + " fail,error:" + www.error);
			yield break;
		}

		callback(www.texture);
	}
}
