using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class RankCharacter:DynamicData<RankCharacter> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.RankCharacter, null, null, true);

    }
}
