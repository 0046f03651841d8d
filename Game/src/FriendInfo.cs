/*
 * One friend entry, a numeric id and a nickname, as GetFriendList returns it.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class FriendInfo {
		public int friend_id;

		public string nickname;
}
