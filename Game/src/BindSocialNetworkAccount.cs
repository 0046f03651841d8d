using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class BindSocialNetworkAccount:DynamicData<BindSocialNetworkAccount> {
    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PBindSocialNetworkAccount param = new PBindSocialNetworkAccount();
        param.fb = "tester";
        param.twitter = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.BindSocialNetworkAccount, param, null, true);

    }
}
