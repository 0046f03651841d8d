using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetCharacter:DynamicData<SetCharacter> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetCharacter param = new PSetCharacter();
        param.spirit = 11;
        param.total_spirit = 111;
        param.medal = 1;
        param.prayer = 3;
        param.use_model = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetCharacter, param, null, true);

    }
}
