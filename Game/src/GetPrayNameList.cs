/*
 * Reply for the pray-name list: the last pray id and an array of names. log prints only the id and
 * getLog, not the names.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetPrayNameList:DynamicData<GetPrayNameList> {
		public int last_pray_id;

		public string[] pray_name_list;

    public override void log() {

        Debug.Log( ToString() + ":" + last_pray_id + "," + getLog() );

    }

    public override void test() {
        PGetPrayNameList param = new PGetPrayNameList();
        // The test passes pray id 539 and previous_row_count 10, in language tw.
        param.last_pray_id = 539;
        param.previous_row_count = 10;
        param.language = "tw";
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetPrayNameList, param, null, true);

    }
}
