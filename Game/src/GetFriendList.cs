/*
 * Reply for one page of friends: a page count and the FriendInfo entries. log prints one
 * id-and-nickname line per entry after the header.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class GetFriendList:DynamicData<GetFriendList> {
		public int page_count;

		public FriendInfo[] friend_info;

	public GetFriendList() {
    }

    public override void log() {

        Debug.Log( ToString() + ":" + getLog() );
        // If friend_info is null, logging stops after the header.
        if ( friend_info == null ) return;
        for( int i = 0 ; i < friend_info.Length ; ++i ) {
            FriendInfo friend = friend_info[ i ];
            Debug.Log( friend.friend_id + "," + friend.nickname );
        }
    }

    public override void test() {
        PGetFriendList param = new PGetFriendList();
        // The test asks for page 1 with a page size of ten.
        param.page_no = 1;
        param.page_size = 10;
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetFriendList, param, null, true);

    }
}
