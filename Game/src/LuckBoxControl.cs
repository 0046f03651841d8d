/*
 * Spawns at most one luck box at a time, at a random registered spawn point. When the box is
 * collected it plays a UI tween, then grants four random items with a fly-to-head-icon effect.
 * m_AllPointList is filled by LuckBoxPointControl, and the spawn loop polls every half second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
public class LuckBoxControl : MonoBehaviour {
	//時間相關
	private float m_ReSetBoxTime;
	private float m_WaitTime = 30f;
	//盒子相關
	private GameObject m_LuckBoxPrefab;
	private GameObject m_theLuckBox;
	
	public List<Transform> m_AllPointList = new  List<Transform>();
	private List<ItemTableStaticData>AllItem = new List<ItemTableStaticData>();
	// Use this for initialization
	void Start () {
		m_LuckBoxPrefab = Resources.Load("Object/LuckBox") as GameObject;
		m_ReSetBoxTime = Time.time;
		StartCoroutine(OnStartRunLuckBox());
		AddAllItem();
	}
	
	void AddAllItem(){
		foreach(int _Num in ItemTableStaticData.s_ItemTableMap.Keys){
			AllItem.Add(ItemTableStaticData.s_ItemTableMap[_Num]);
		}
	}
	
	IEnumerator OnStartRunLuckBox(){
		while(true){
			// The clock restarts only on spawn, so a new box needs 30 seconds since the last spawn
			// and the previous box destroyed; a destroyed Unity object compares equal to null.
			if(Time.time > m_ReSetBoxTime+m_WaitTime && m_theLuckBox == null){
				int _range = Random.Range(0,m_AllPointList.Count);
				m_theLuckBox = Instantiate(m_LuckBoxPrefab,m_AllPointList[_range].position,m_LuckBoxPrefab.transform.rotation) as GameObject;
				m_ReSetBoxTime = Time.time;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void OnGetLuckBox(){
		Destroy(m_theLuckBox);
		TweenScale m_LuckBoxUI = NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Object/LuckBoxUI" ) as GameObject).GetComponent<TweenScale>();
		// Items are awarded only when the scale tween finishes, and the popup's final position is
		// used as the effect's origin.
		m_LuckBoxUI.AddOnFinished(()=>{
			OnShowItemEffect(m_LuckBoxUI.transform.position);
			Destroy(m_LuckBoxUI.gameObject);
		});
		
		
	}
	
	public void OnShowItemEffect(Vector3 inPos){
		int _itemCount=4;
		List<string> _ItemList = new List<string>();
		// Randoms holds indices into AllItem. Each one adds a single copy of that item to the
		// player and adds its ID to the list for the effect.
		int[] Randoms = UtilsScript.Array_RandomNoRepeatElement(AllItem.Count , _itemCount);
		for ( int i = 0 ; i < Randoms.Length ; i++ ){	
			Debug.Log (AllItem[Randoms[i]].ItemID);
			_ItemList.Add(AllItem[Randoms[i]].ItemID.ToString());
			int _count =1;
			PlayerData.s_PlayerData.AddItem(AllItem[Randoms[i]].ItemID.ToString(),_count);
		}
		GameObject _StartOBj = NGUITools.AddChild(GameObject.Find("AnchorCenter"),
			                                          Resources.Load ("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
		GetEffectControl _GetEffectControl = _StartOBj.GetComponent<GetEffectControl>();
		var _HeadIcon = GameObject.Find("HeadIcon").gameObject;
		
		_GetEffectControl.OnSetInital(_ItemList,inPos,_HeadIcon,true,new Vector4(0.3f,-0.3f,0.3f,-0.3f));
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);
	}
	
	void OnDestroy(){
		m_AllPointList.Clear();
	}
}
