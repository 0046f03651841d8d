using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class MailMessages {
		public int id;

		public string sender;

		public string subject;

		public string content;

		public string send_time;
}

[Serializable]
public class GetMsgInbox:DynamicData<GetMsgInbox> {
		public MailMessages[] messages;

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        if ( messages == null ) return;
        for( int i = 0 ; i < messages.Length ; ++i ) {
            MailMessages message = messages[ i ];
            Debug.Log( message.id + "," + message.sender + "," + message.subject + "," + message.send_time );
        }

    }

    public override void test() {
        PGetMsgInbox param = new PGetMsgInbox();
        param.page_no = 1;
        param.page_size = 10;
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetMsgInbox, param, null, true);

    }
}
