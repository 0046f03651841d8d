/*
 * Steps through a list of tutorial pages with one background button. Start hides every page but
 * the first and hooks up the button. Each click hides the current page and shows the next one. A
 * click past the last page deactivates this object and rewinds to the first page for the next time
 * it is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Newheadtecth : MonoBehaviour {

    public List<GameObject> TeachingStepList;

    public GameObject   m_BgBtn;

    List<GameObject>    StepBtnList;

    private int     m_NowCheckCount = 0;    //新手教學教學步驟
    private int     m_NowTeachingStep;      //目前新手教學步驟

	// Use this for initialization
	void Start () {

        InitTeaching();
	}

    // Update is called once per frame
    void Update()
    {

    }

    void AddButtonListener(GameObject inButton)
    {
        if (inButton != null)
        {
            UIEventListener tmp_listener = inButton.GetComponent<UIEventListener>();
            if (tmp_listener != null)
            {
                tmp_listener.onClick += OnClick;
            }
        }
    }

    void InitTeaching()
    {
        for (int i = 0; i < TeachingStepList.Count; i++)
        {
            if (TeachingStepList[i].activeSelf)
            {
                TeachingStepList[i].SetActive(false);
            }
        }
        // Needs at least one entry in TeachingStepList.
        TeachingStepList[0].SetActive(true);
        m_NowCheckCount = 0;


        AddButtonListener(m_BgBtn);
    }

    void OnClick(GameObject inSource)
    {
        // Matches by name, so another button with the same name also advances the pages.
        if (inSource.name == m_BgBtn.name)
        {
            if (m_NowCheckCount <= TeachingStepList.Count - 1)
            {
                TeachingStepList[m_NowCheckCount].SetActive(false);
            }
            m_NowCheckCount++;
            if (m_NowCheckCount >= TeachingStepList.Count)
            {
                gameObject.SetActive(false);
                TeachingStepList[0].SetActive(true);
                m_NowCheckCount = 0;
            }
            else
            {
                TeachingStepList[m_NowCheckCount].SetActive(true);

            }
        }

    }

}
