/*
 * Cycles m_Sprite through three sprite names, changing once a second in a coroutine started in
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpaceControl : MonoBehaviour {
    public UISprite             m_Sprite;

    private List<string>        m_SpriteName;

    private int                 m_NowShowSprite;

    /// <summary>
    /// The list is filled in the constructor, so it exists before Start runs the coroutine.
    /// </summary>
    public SpaceControl()
    {
        m_SpriteName = new List<string>();
        m_SpriteName.Add("Country");
        m_SpriteName.Add("Country01");
        m_SpriteName.Add("Country02");
    }

	// Use this for initialization
	void Start () {

        StartCoroutine( "ChangeSprite" );
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator ChangeSprite()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            // With three names the index runs 0, 1, 2 and then 3. At 3 the tick only resets the
            // index, so the last name stays for two seconds.
            if (m_NowShowSprite < m_SpriteName.Count)
            {
                m_Sprite.spriteName = m_SpriteName[m_NowShowSprite];
                m_NowShowSprite++;
            }
            else
            {
                m_NowShowSprite = 0;
            }

        }
    }


}
