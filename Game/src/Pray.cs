using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class Pray:DynamicData<Pray> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PPray param = new PPray();
        param.church_id = 0;
        param.content = "I pray for you";
        param.language = "tw";
        HttpCache.Instance.request(HttpRequestInfoTYPE.Pray, param, null, true);

    }
}
