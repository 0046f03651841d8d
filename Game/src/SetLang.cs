using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetLang:DynamicData<SetLang> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetLang param = new PSetLang();
        param.lang = 0;
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetLang, param, null, true);

    }
}
