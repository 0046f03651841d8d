/*
 * Shows step 1 of the tutorial registered under m_UIKey, if any.
 */
using UnityEngine;

public class TeachingButton : TeachingControl {

    public string m_UIKey = "";

    public void OnShowTeachingUI()
    {
        OnButtonShowTeaching(m_UIKey, 1);
    }
}
