using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class RegisterAccount:DynamicData<RegisterAccount> {
		public string account;

		public string password;

    public override void log() {

        Debug.Log( ToString() + ":" + account + "," + getLog() );

    }

    public override void test() {
        PRegisterAccount param = new PRegisterAccount();
        param.account = string.Empty;
        param.password = string.Empty;
        HttpCache.Instance.request(HttpRequestInfoTYPE.RegisterAccount, param, null, true);

    }
}
