using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class DedicateTreasury:DynamicData<DedicateTreasury> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.DedicateTreasury, null, null, true);

    }
}
