using UnityEngine;
using com.tinylabproductions.TLPLib.Data;
using com.tinylabproductions.TLPLib.Utilities;
using System;
using com.tinylabproductions.TLPLib.Concurrent;
using UnityEngine.SceneManagement;

public class HttpUnitTest : MonoBehaviour {
	bool updateFinish = false;
	void Start () {
		HttpCache.Instance.accessToken ();
	}

	void Update () {

		if (updateFinish==false) {

			if (HttpCache.Instance.token.Equals (string.Empty) == false) {

				HttpCache.Instance.test ();

				updateFinish = true;
			}

		}
	}
}
