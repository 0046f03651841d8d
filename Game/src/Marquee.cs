/*
 * Reply carrying one marquee text. log prints it with getLog, and test requests the English
 * marquee.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class Marquee:DynamicData<Marquee> {
	public string marquee;

    public override void log() {

        Debug.Log( ToString() + ":" + marquee + "," + getLog() );

    }

    public override void test() {

        PMarquee param = new PMarquee();

        param.language = "en";

        HttpCache.Instance.request(HttpRequestInfoTYPE.Marquee, param, null, true);

    }
}
