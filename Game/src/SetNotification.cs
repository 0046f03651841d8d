using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetNotification:DynamicData<SetNotification> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetNotification param = new PSetNotification();
        param.nickname = "tester";
        param.type = 1;
        param.value = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetNotification, param, null, true);

    }
}
