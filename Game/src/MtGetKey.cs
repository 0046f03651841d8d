/*
 * Reply holding a single key string. log prints only getLog, not the key, and test sends a
 * parameter object with no fields set.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MtGetKey:DynamicData<MtGetKey> {
		public string key;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {
        PMtGetKey param = new PMtGetKey();
        HttpCache.Instance.request(HttpRequestInfoTYPE.MtGetKey, param, null, true);

    }
}
