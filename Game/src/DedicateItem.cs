/*
 * Copies the Inspector-set sprite name onto the sibling UISprite once, when the component starts.
 */
using UnityEngine;

public class DedicateItem : MonoBehaviour 
{
    public UISprite m_UISprite;
    public string m_spriteName;

	void  Start () 
    {
        m_UISprite = GetComponent<UISprite>();
        m_UISprite.spriteName = m_spriteName;
	}

	void Update () 
	{
	
	}
}
