using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetCharacterInventory:DynamicData<GetCharacterInventory> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.GetCharacterInventory, null, null, true);

    }
}
