using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SetAvatar:DynamicData<SetAvatar> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSetAvatar param = new PSetAvatar();
        param.use_model = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.SetAvatar, param, null, true);

    }
}
