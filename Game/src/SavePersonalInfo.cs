/*
 * Reply type for saving a profile. Its test saves church, group and introduction values for the
 * nickname tester, the same fields GetPersonalInfo reads back.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class SavePersonalInfo:DynamicData<SavePersonalInfo> {
	public SavePersonalInfo() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PSavePersonalInfo param = new PSavePersonalInfo();
        param.nickname = "tester";
        param.church_name = "church1";
        param.group_name = "group1";
        param.self_introduction = "introduction1";
        HttpCache.Instance.request(HttpRequestInfoTYPE.SavePersonalInfo, param, null, true);

    }
}
