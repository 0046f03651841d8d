/*
 * Reply data for broadcasts: an array of image sources plus a text body, with a log dump and a
 * test request for English-language broadcasts.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class BroadcastImage {
		public string source;
}

[Serializable]
public class Broadcast:DynamicData<Broadcast> {
	public BroadcastImage[] broadcast_image;

	public string broadcast_content;

    public override void log() {
        // When the image array is null, the content line is skipped as well. Otherwise each image
        // line repeats the object text and the getLog output.
        if ( broadcast_image == null ) return;
        for( int i = 0 ; i < broadcast_image.Length ; ++i ) {
            BroadcastImage image = broadcast_image[ i ];
            Debug.Log( ToString() + ":" + image.source + "," + getLog() );
        }
        Debug.Log( ToString() + ":" + broadcast_content + "," + "," + getLog() );
    }

    public override void test() {

        PBroadcast param = new PBroadcast();

        param.language = "en";

        HttpCache.Instance.request(HttpRequestInfoTYPE.Broadcast, param, null, true);

    }
}
