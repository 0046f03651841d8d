using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MtGetKey:DynamicData<MtGetKey> {
		public string key;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PGetPersonalInfo param = new PGetPersonalInfo();
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetPersonalInfo, param, null, true);

    }
}
