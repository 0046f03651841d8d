using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class NotificationContent {
		public int type;

		public string nickname;

		public int value;
}

[Serializable]
public class GetNotification:DynamicData<GetNotification> {
		public NotificationContent[] content;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        if ( content == null ) return;
        for( int i = 0 ; i < content.Length ; ++i ) {
            NotificationContent item = content[ i ];
            Debug.Log( item.type + "," + item.nickname + "," + item.value );
        }

    }

    public override void test() {
        PGetNotification param = new PGetNotification();
        param.last_id = -1;
        param.max_return = 5;
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetNotification, param, null, true);

    }
}
