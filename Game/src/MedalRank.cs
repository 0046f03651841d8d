/*
 * Reply for medal ranking: an array of Ranks, each pairing a medal value with a count, logged one
 * pair per line. Its test sends no parameters.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class Ranks {
		public int medal;

		public int count;
}

[Serializable]
public class MedalRank:DynamicData<MedalRank> {
		public Ranks[] ranks;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        for( int i = 0 ; i < ranks.Length ; ++i ) {
            Ranks p = ranks[ i ];
            Debug.Log( p.medal + "," + p.count );
        }
    }

    public override void test() {
        HttpCache.Instance.request(HttpRequestInfoTYPE.MedalRank, null, null, true);

    }
}
