/*
 * Reply for a paged prayer list by nickname. PrayContent holds one entry's id, text and creation
 * time string, and the reply holds the page count plus those entries. log writes one line per
 * entry after the header, and test asks for page 1 of five entries from Tester in language tw.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class PrayContent {
		public int id;

		public string content;

		public string create_time;

	public PrayContent() {
    }
}

[Serializable]
public class GetPrayerListByNickname:DynamicData<GetPrayerListByNickname> {
		public int page_count;

		public PrayContent[] pray_content;

	public GetPrayerListByNickname() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        // If pray_content is null, nothing follows the header line.
        if ( pray_content == null ) return;
        for( int i = 0 ; i < pray_content.Length ; ++i ) {
            PrayContent content = pray_content[ i ];
            Debug.Log( content.id + "," + content.content + "," + content.create_time );
        }
    }

    public override void test() {
        PGetPrayerListByNickname param = new PGetPrayerListByNickname();
        param.nickname = "Tester";
        param.page_no = 1;
        param.page_size = 5;
        param.language = "tw";
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetPrayerListByNickname, param, null, true);

    }
}
