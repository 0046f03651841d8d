using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetCareer:DynamicData<SetCareer> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.SetCareer, null, null, true);

    }
}
