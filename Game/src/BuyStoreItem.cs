using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class BuyStoreItem:DynamicData<BuyStoreItem> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.BuyStoreItem, null, null, true);

    }
}
