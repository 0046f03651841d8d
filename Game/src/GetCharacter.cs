using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetCharacter:DynamicData<GetCharacter> {
		public int spirit;

		public int total_spirit;

		public int prayer;

		public int medal;

		public int use_model;

    public override void log() {

        Debug.Log( ToString() + ":" + spirit + "," + total_spirit + "," + prayer + "," + medal + "," + use_model + "," + getLog() );

    }

    public override void test() {
        PGetCharacter param = new PGetCharacter();
        param.nickname = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetCharacter, param, null, true);

    }
}
