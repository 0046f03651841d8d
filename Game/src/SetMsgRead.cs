using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetMsgRead:DynamicData<SetMsgRead> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetMsgRead param = new PSetMsgRead();
        param.msg_id = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetMsgRead, param, null, true);

    }
}
