using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class PrayCare:DynamicData<PrayCare> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PPrayCare param = new PPrayCare();
        param.id = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.PrayCare, param, null, true);

    }
}
