/*
 * One tutorial step: it registers itself in Awake, tries to start in Start and shows its object on
 * OnShowUI. OnNextStep shows the next step before hiding this one, and destroying the step
 * unregisters it.
 */
using UnityEngine;

public class TeachingItem : TeachingControl {

    public string           m_UIKey = "";
    public int              m_Step;
    public GameObject       m_StepObj;

	// Use this for initialization
	void Awake () {
        OnRegTeachingStepMap(m_UIKey, m_Step, this);
	}

    void Start()
    {
        OnCheckStartStep(m_UIKey, m_Step);
    }

    public void OnShowUI()
    {
        m_StepObj.SetActive(true);
    }

    public void OnNextStep()
    {
        OnCheckNextStep(m_UIKey, m_Step);
        m_StepObj.SetActive(false);
    }

    void OnDestroy()
    {
        OnDeleteItem(m_UIKey, m_Step);
    }
}
