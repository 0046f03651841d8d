/*
 * Reply type for deleting a mail. It has no fields, logs only getLog, and its test requests
 * deletion of mail id 68.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class DeleteMsg:DynamicData<DeleteMsg> {
	public DeleteMsg() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        PDeleteMsg param = new PDeleteMsg();

        param.character_mail_id = 68;

        HttpCache.Instance.request(HttpRequestInfoTYPE.DeleteMsg, param, null, true);

    }
}
