/*
 * Reply type for submitting a highest score. It has no fields, logs only getLog, and its test
 * submits a score of 1 together with a key.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MtSetHighestScore:DynamicData<MtSetHighestScore> {
	public MtSetHighestScore() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PMtSetHighestScore param = new PMtSetHighestScore();
        param.key = "<SCORE_KEY>";
        param.score = 1;
        HttpCache.Instance.request(HttpRequestInfoTYPE.MtSetHighestScore, param, null, true);

    }
}
