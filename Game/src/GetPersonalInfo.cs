/*
 * Reply holding a player's church name, group name and self-introduction. Its test requests the
 * profile for the nickname tester.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetPersonalInfo:DynamicData<GetPersonalInfo> {
		public string church_name;

		public string group_name;

		public string self_introduction;

    public override void log() {

        // getLog is appended right after self_introduction, with no separator.
        Debug.Log( ToString() + ":" + church_name + "," + group_name + "," + self_introduction + getLog() );

    }

    public override void test() {
        PGetPersonalInfo param = new PGetPersonalInfo();
        param.nickname = "tester";
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetPersonalInfo, param, null, true);

    }
}
