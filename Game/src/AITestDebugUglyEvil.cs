/*
 * Each GUI pass draws one label per NPCGroup child, showing the child's name and its AIUglyEvil
 * state name.
 */
using UnityEngine;

public class AITestDebugUglyEvil : MonoBehaviour {

	void OnGUI()
	{
		GameObject tNPCGroup =  GameObject.Find("NPCGroup");
		for(int i=0; i<tNPCGroup.transform.childCount; ++i)
		{
			Transform tChildTransform = tNPCGroup.transform.GetChild(i);
			// Row i is drawn at y=10*i, so child 3 sits at y=30.
			GUI.Label( new Rect(10,10*i,100,20), tChildTransform.gameObject.name + ":" + tChildTransform.gameObject.GetComponent<AIUglyEvil>().getCurrentStateName() );
		}
	}
}
