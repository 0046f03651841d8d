/*
 * Requests an access token at start, then checks every frame and runs HttpCache's test once the
 * token is non-empty.
 */
using UnityEngine;
using System;

public class HttpUnitTest : MonoBehaviour {
	bool updateFinish = false;
	void Start () {
		HttpCache.Instance.accessToken ();
	}

	void Update () {

		// The updateFinish flag makes the test run only once.
		if (updateFinish==false) {

			if (HttpCache.Instance.token.Equals (string.Empty) == false) {

				HttpCache.Instance.test ();

				updateFinish = true;
			}

		}
	}
}
