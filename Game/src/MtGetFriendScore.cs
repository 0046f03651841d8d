/*
 * Reply for friend scores, held as two parallel string arrays: nickname and score. Its test sends
 * a parameter object with no fields set.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MtGetFriendScore:DynamicData<MtGetFriendScore> {
		public string[] nickname;

		public string[] score;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        if ( nickname == null ) return;
        // The loop runs over nickname's length and reads score at the same index.
        for( int i = 0 ; i < nickname.Length ; ++i ) {
            Debug.Log( nickname[ i ] + "," + score[ i ] );
        }
    }

    public override void test() {
        PMtGetFriendScore param = new PMtGetFriendScore();
        HttpCache.Instance.request(HttpRequestInfoTYPE.MtGetFriendScore, param, null, true);

    }
}
