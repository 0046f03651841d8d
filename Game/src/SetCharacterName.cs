using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetCharacterName:DynamicData<SetCharacterName> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetCharacterName param = new PSetCharacterName();
        param.nickname = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetCharacterName, param, null, true);

    }
}
