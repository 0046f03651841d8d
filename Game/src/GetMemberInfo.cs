using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MemberCharacter {
		public string nickname;
}

[Serializable]
public class GetMemberInfo:DynamicData<GetMemberInfo> {
		public MemberCharacter character;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        if ( character == null ) return;
        Debug.Log( character.nickname );

    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.GetMemberInfo, null, null, true);

    }
}
