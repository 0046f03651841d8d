/*
 * Reply for fetching chats: the last chat id and the chat lines. log prints a header with the id
 * and then one line per chat entry.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetChat:DynamicData<GetChat> {
		public int last_character_chat_id;

		public string[] chat_content;

    public override void log() {

        Debug.Log( ToString() + ":" + last_character_chat_id + "," + getLog() );
        // If chat_content is null, only the header line with the last id is logged.
        if ( chat_content == null ) return;
        foreach ( String item in chat_content ) {
            Debug.Log( item );
        }
    }


    public override void test() {
        PGetChat param = new PGetChat();
        param.channel = 0;
        param.last_character_chat_id = 38;
        param.channelNo = 10;
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetChat, param, null, true);

    }
}
