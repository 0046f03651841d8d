using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class Prayers {
		public int pray_id;

		public string nickname;

		public string content;

		public string create_date;

		public int care_times;
}

[Serializable]
public class GetPrayersByChurch:DynamicData<GetPrayersByChurch> {
		public Prayers[] pray_content;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        if ( pray_content == null ) return;
        for( int i = 0 ; i < pray_content.Length ; ++i ) {
            Prayers prayer = pray_content[ i ];
            Debug.Log( prayer.pray_id + "," + prayer.nickname + "," + prayer.content + "," + prayer.create_date + "," + prayer.care_times );
        }

    }

    public override void test() {
        PGetPrayersByChurch param = new PGetPrayersByChurch();
        param.church_id = 0;
        param.page_no = 1;
        param.page_size = 10;
        param.language = "tw";
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetPrayersByChurch, param, null, true);

    }
}
