/*
 * Worship reply with two WorshipImage arrays, each element exposing a source. Its test sends the
 * request with no parameter object.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetWorship : DynamicData<GetWorship> {
		public WorshipImage[] image_path_1;

		public WorshipImage[] image_path_2;

    public override void log() {
        // Nothing is logged unless both arrays are non-null. Otherwise every source in the first
        // array, then every source in the second, gets its own line with getLog.
        if ( image_path_1 == null || image_path_2 == null ) return;
        for( int i = 0 ; i < image_path_1.Length ; ++i ) {
            WorshipImage image = image_path_1[ i ];
            Debug.Log( ToString() + ":" + image.source + "," + getLog() );
        }
        for( int i2 = 0 ; i2 < image_path_2.Length ; ++i2 ) {
            WorshipImage image = image_path_2[ i2 ];
            Debug.Log( ToString() + ":" + image.source + "," + getLog() );
        }
    }

    public override void test() {

        HttpCache.Instance.request(HttpRequestInfoTYPE.GetWorship, null, null, true);

    }
}
