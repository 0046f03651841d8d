using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class PasswordUpdate:DynamicData<PasswordUpdate> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PPasswordUpdate param = new PPasswordUpdate();
        param.account = "testuser1";
        param.passwd_old = "YOUR_PASSWORD";
        param.passwd_new = "YOUR_PASSWORD";
        HttpCache.Instance.request(HttpRequestInfoTYPE.PasswordUpdate, param, null, true);

    }
}
