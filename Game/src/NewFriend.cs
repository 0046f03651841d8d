/*
 * Reply type for adding a friend. It has no fields, logs only getLog, and its test adds the
 * nickname tester.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class NewFriend:DynamicData<NewFriend> {
	public NewFriend() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PNewFriend param = new PNewFriend();
        param.nickname = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.NewFriend, param, null, true);

    }
}
