/*
 * Shows the web textures from ADControl one at a time. Each close press adds an item under Grid
 * for the next texture. After the last texture it plays the close sound and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBroadcast : MonoBehaviour {

	public ADControl m_ADControl;
	

	public GameObject ADItem;

	public GameObject Grid;

	public List<UITexture> UITextureWeb;

	int m_AdIndex;

	private void Start () {
	}

	public void AddBroadcast(int seq)
	{
		GameObject go = NGUITools.AddChild(Grid,ADItem);
		UpdateContent(go,seq);
	}

	public void UpdateContent(GameObject go, int seq)
	{
		go.name = seq.ToString();
		UITextureWeb.Add(go.transform.FindChild("TextureInfo").GetComponent<UITexture>());
		// Indexing by seq needs UITextureWeb to have held exactly seq entries before the Add, so
		// the texture lands on the item just created.
		UITextureWeb[seq].mainTexture = m_ADControl.WebTexturList[seq];
	}




	public void BtnClose(){
		// m_AdIndex starts at 0, so closing steps through indices 1 to Count minus 1.
		if(m_AdIndex<m_ADControl.WebTexturList.Count-1){
			m_AdIndex=m_AdIndex+1;
			AddBroadcast(m_AdIndex);

		}
		else{
			SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
			Destroy(this.gameObject);
		}
		
		
	}
}
