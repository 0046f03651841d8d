/*
 * Trigger volume that shows the teleport prompt when the player enters and removes it on exit.
 * Player_Move.transObject records which trigger owns the prompt, so overlapping triggers neither
 * open a second prompt nor close another's.
 */
using UnityEngine;

public class moveTo : MonoBehaviour {
	public GameObject  m_UITeleport;//傳送提示UI
	
	void OnTriggerEnter(Collider Myplayer) {
		if (Myplayer.tag == "Player") {
			Player_Move _Player_Move = Myplayer.GetComponentInParent<Player_Move>();
			// The sound plays on every player entry, even when no prompt is opened.
			SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Tp2);
			if(!_Player_Move.isInsider && _Player_Move.transObject == null){
				m_UITeleport = NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Church/UITeleport" ) as GameObject);
				_Player_Move.isInsider = !_Player_Move.isInsider;
				_Player_Move.transObject = GetComponent<Collider>();
			}
		}
	}
	void OnTriggerExit(Collider Myplayer) {
		if (Myplayer.tag == "Player") {
			Player_Move _Player_Move = Myplayer.GetComponentInParent<Player_Move>();
			if(_Player_Move.transObject == null || _Player_Move.transObject == GetComponent<Collider>()){
				if(m_UITeleport != null){
					Destroy(m_UITeleport);
				}
				_Player_Move.isInsider = !_Player_Move.isInsider;
				_Player_Move.transObject = null;
			}
		}
	}
}
