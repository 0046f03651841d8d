using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetMedal:DynamicData<SetMedal> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.SetMedal, null, null, true);

    }
}
