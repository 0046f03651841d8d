/*
 * Registers each element with SceneChurch so OnChurchUIMove can slide it in. The tween runs from
 * 280 units below the element's placed position (m_MoveDistance -280) back up to it, after the
 * given delay.
 */
using UnityEngine;

public class UIChurchMove : MonoBehaviour {
	private SceneChurch m_SceneChurch;
	public float m_MoveDistance = -280f;
	private TweenPosition m_TweenPosition;

	// Use this for initialization
	void Awake () {
		m_TweenPosition  = GetComponent<TweenPosition>();
		if(m_TweenPosition !=null){
			// Disabled until OnRunUIMove so it does not play on load.
			m_TweenPosition.enabled = false;
		}
	}
	void Start () {
		
		m_SceneChurch = FindObjectOfType(typeof(SceneChurch)) as SceneChurch;
		if(m_SceneChurch != null){
			m_SceneChurch.m_UIMoveList.Add(this);	
		}
	
		if(m_TweenPosition != null){
			Vector3  _nowLocalPos = transform.localPosition;
			m_TweenPosition.from = new Vector3(_nowLocalPos.x,_nowLocalPos.y+m_MoveDistance,_nowLocalPos.z);
			m_TweenPosition.to = _nowLocalPos;
		}
	}
	
	public void OnRunUIMove(float inDelayTime){
			m_TweenPosition.delay = inDelayTime;
			m_TweenPosition.ResetToBeginning();
			m_TweenPosition.Play();
			m_TweenPosition.enabled = true;
	}
}
