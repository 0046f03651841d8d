/*
 * Reply type for chat posts. It has no fields, so log prints only getLog, and test posts a message
 * to channel 0, channel number 1.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class Chat:DynamicData<Chat> {
	public Chat() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );

    }

    public override void test() {

        PChat param = new PChat();

        param.channel = 0;
        param.channelNo = 1;

        // Appending the local time makes repeated test messages differ to the second.
        param.content = "tester:Hi everybody."+DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        HttpCache.Instance.request(HttpRequestInfoTYPE.Chat, param, null, true);

    }
}
