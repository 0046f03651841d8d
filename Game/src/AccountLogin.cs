using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class AccountLogin:DynamicData<AccountLogin> {
		public string token;

		public bool canLogin;

		public bool canPray;

		public bool canSendMail;

		public bool canSpeak;

    public override void log() {

        Debug.Log( ToString() + ":" + token + "," + canLogin + "," + canPray + "," + canSendMail + "," + canSpeak + "," + getLog() );

    }

    public override void test() {
        PAccountLogin param = new PAccountLogin();
        param.account = "testuser1";
        param.password = "YOUR_PASSWORD";
        param.platform = Utility.getPlatform();
        HttpCache.Instance.request(HttpRequestInfoTYPE.AccountLogin, param, null, true);

    }
}
