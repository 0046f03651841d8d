/*
 * Opens the prayer list window and loads its first page, allowing at most one load every two
 * seconds. OnQueryPrayList checks the wait and, when no list exists, creates one from the
 * Prefab/Pray/UIPrayList resource under AnchorCenter. It then requests page 1, using the list's
 * ItemCount as page size. The reply fills the list's PrayersContent, but only a successful reply
 * adds items and restarts the wait.
 */
using UnityEngine;
using System;
public class UIPrayListControl : MonoBehaviour {
#region pubilc var
    public UIPrayList m_UIPrayList;

    public SceneChurch m_SceneChurch;

    /// <summary>
    /// Time of the last successful load, 0 before any.
    /// </summary>
    float m_PrayListTime = 0;
    float m_PrayListWaitTime = 2.0f;
#endregion

    void Start()
    {
	
	}
	void Update() 
    {
	
	}

#region LoadResourcesUI Control

    void OnLoadResourcesUI()
    {
        if (m_UIPrayList == null)
        {
            m_UIPrayList = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Pray/UIPrayList") as GameObject).GetComponent<UIPrayList>();
            m_UIPrayList.m_UIPrayListControl = this;
        }
    }


#endregion
    public void OnChangeMailUIsetName(string inName)
    {
        m_SceneChurch.OnSetSendMailName(inName);
    }

    public void OnQueryPrayList()
    {
        // The movement UI flags are cleared even when the wait refuses the query.
        Player_Move.OpenUI = false;
        Player_Move.UIName = String.Empty;

        if (!OnCheckCanPrayList())
        {
            UIMsgControl.s_UIMsgControl.setMsg("210084");
            return;
        }
        OnLoadResourcesUI();

        PGetPrayersByChurch info = new PGetPrayersByChurch();
        info.page_no = 1;
        info.page_size = m_UIPrayList.ItemCount;
        info.church_id = 0;
        info.language = DataLanguage();

        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetPrayersByChurch, info, (type, obj) =>
        {
            GetPrayersByChurch reply = obj as GetPrayersByChurch;
            if (m_UIPrayList != null)
            {
                m_UIPrayList.PrayersContent.Clear();
                for (int i = 0; i < reply.pray_content.Length; i++)
                {
                    m_UIPrayList.PrayersContent.Add(reply.pray_content[i]);
                }
            }
            // Content is copied before the error check, but items are drawn and the timer reset
            // only on success, so a failed load does not start the wait.
            if (reply.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                if (m_UIPrayList != null)
                {
                    for (int i = 0; i < reply.pray_content.Length; i++)
                    {
                        m_UIPrayList.Additem(i);
                    }
                    m_UIPrayList.m_prayGrid.repositionNow = true;
                    m_PrayListTime = Time.time;
                }
            }
        }, true);
   }


    public bool OnCheckCanPrayList()
    {
        // Example: a last load at 10.0 s allows the next one only once Time.time passes 12.0 s;
        // exactly 12.0 is refused.
        if (Time.time > m_PrayListWaitTime + m_PrayListTime)
        {
            return true;
        }
        return false;
    }


    public String DataLanguage()
    {
        if (Localization.language == "English")
            return "en";
        else if (Localization.language == "繁體中文")
            return "tw";
        else if (Localization.language == "简体中文")
            return "cn";
        else
            return "en";

    }
}
