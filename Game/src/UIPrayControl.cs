/*
 * Opens the prayer panel at most once at a time and enforces a 60-second wait after each
 * successful prayer. OnQueryPray also clears Player_Move's static OpenUI and UIName, which
 * consumes the arrival that opened it.
 */
using UnityEngine;

public class UIPrayControl : MonoBehaviour
{
    #region Menber
    public UIPray m_UIPray;
    float m_PrayWaitTime = 60;
    /// <summary>
    /// Starting at -60 lets the first check pass as soon as Time.time is above 0. After a success
    /// at 100 s, the next prayer is allowed only after 160 s, since the comparison is strict.
    /// </summary>
    public float m_PrayTime = -60; 
    #endregion

    public void OnQueryPray()
    {
        if (m_UIPray == null)
        {
            m_UIPray = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Pray/UIPray") as GameObject).GetComponent<UIPray>();
            m_UIPray.m_UIPrayControl = this;
        }
        Player_Move.OpenUI = false;
        Player_Move.UIName = string.Empty;
    }


    public bool OnCheckCanPray()
    {
        if (Time.time > m_PrayWaitTime + m_PrayTime)
        {
            return true;
        }
        return false;
    }

    public string DataLanguage()
    {
        if (Localization.language == "English")
        {
            return "en";
        }
        else if (Localization.language == "繁體中文")
        {
            return "tw";
        }
        else if (Localization.language == "简体中文")
        {
            return "cn";
        }
        return "en";
    }
}
