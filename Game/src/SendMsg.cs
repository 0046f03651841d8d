using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SendMsg:DynamicData<SendMsg> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSendMsg param = new PSendMsg();
        param.receiver_name = "tester";
        param.subject = "SendMsgTest";
        param.content = "SendMsgTest Content";
        HttpCache.Instance.request(HttpRequestInfoTYPE.SendMsg, param, null, true);

    }
}
