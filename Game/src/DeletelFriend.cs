/*
 * Reply type for the DeleteFriend request. It carries no fields, logs only getLog, and its test
 * removes the friend whose nickname is tester.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class DeletelFriend:DynamicData<DeletelFriend> {
	public DeletelFriend() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PDeletelFriend param = new PDeletelFriend();
        param.nickname = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.DeleteFriend, param, null, true);

    }
}
