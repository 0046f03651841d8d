/*
 * Registers each child transform as a spawn point in the scene's LuckBoxControl.
 */
using UnityEngine;

public class LuckBoxPointControl : MonoBehaviour {

	
	void Start () {
		LuckBoxControl _LuckBoxControl = FindObjectOfType(typeof(LuckBoxControl)) as LuckBoxControl;
		for(int i = 0; i < transform.childCount ; ++i){
			_LuckBoxControl.m_AllPointList.Add(transform.GetChild(i));
		}
	}
}
