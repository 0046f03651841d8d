using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SearchCharacter:DynamicData<SearchCharacter> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.SearchCharacter, null, null, true);

    }
}
