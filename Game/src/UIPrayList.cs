/*
 * Shows one page of prayers as items in a grid. PrayersContent holds the page's entries. Additem
 * instantiates the item prefab under the grid and fills its labels from the entry at the same
 * index. So the list must be filled before items are added, and each index must be below
 * ItemCount, the size of m_UIPrayItemLook. NextPage and BackPage read the page number from a label
 * and request that page. On reply they replace PrayersContent, destroy the old items and add new
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class UIPrayList : MonoBehaviour 
{
#region  public var
    public UIPrayListControl m_UIPrayListControl;

    public List<Prayers> PrayersContent = new List<Prayers>();

    public UIPrayItemLook[] m_UIPrayItemLook;

    public GameObject PrayItem;

    public UIGrid m_prayGrid;

    public int ItemCount;
#endregion
    void Start()
    {
        // One slot per item on a page; Additem indexes it by the entry's position.
        m_UIPrayItemLook = new UIPrayItemLook[ItemCount];
    }
	void Update() 
    {
	
	}

   public void BtnClose()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        Destroy(this.gameObject);
    }

    #region Item Information
    
    /// <summary>
    /// 新增item
    /// </summary>
    /// <param name="seq"></param>
    public void Additem(int seq)
    {
        GameObject ItemObj = NGUITools.AddChild(m_prayGrid.gameObject, PrayItem);
        // Only an empty slot takes the new item's UIPrayItemLook and the back link, which is why
        // the paging methods recreate the array first.
        if(m_UIPrayItemLook[seq] == null)
        {
            m_UIPrayItemLook[seq] = ItemObj.GetComponent<UIPrayItemLook>();
            m_UIPrayItemLook[seq].m_UIPrayList = this;
        }
        UpdatePrayListContent(ItemObj, seq);
    }

    /// <summary>
    /// 匯入Items
    /// </summary>
    /// <param name="go"></param>
    /// <param name="seq"></param>
    public void UpdatePrayListContent(GameObject go, int seq)
    {
        // Names the item by its index in PrayersContent. Its labels must be children named
        // LabelDate, LabelName, LabelContent and LabelTimes.
        go.name = seq.ToString();
        UILabel date = go.transform.FindChild("LabelDate").GetComponent<UILabel>();
        date.text = this.PrayersContent[seq].create_date.ToString();

        UILabel nickName = go.transform.FindChild("LabelName").GetComponent<UILabel>();
        nickName.text = this.PrayersContent[seq].nickname.ToString();

        UILabel content = go.transform.FindChild("LabelContent").GetComponent<UILabel>();
        content.text = this.PrayersContent[seq].content.ToString();

        UILabel count = go.transform.FindChild("LabelTimes").GetComponent<UILabel>();
        count.text = this.PrayersContent[seq].care_times.ToString();
    }

    #endregion

    #region  Btn Day Event

    public void NextPage(UILabel Label)
    {
        // The page number comes from the label text, which must hold an integer.
        int Page = int.Parse(Label.text);

        // Page 50 is the last; asking past it shows a message instead of sending a request.
        if (Page >= 50)
        {
            UIMsgControl.s_UIMsgControl.setMsg("210092");
            return;
        }
        Page++;

        m_UIPrayItemLook = null;
        m_UIPrayItemLook = new UIPrayItemLook[ItemCount];

        PGetPrayersByChurch info = new PGetPrayersByChurch();
        info.page_no = Page;
        info.page_size = ItemCount;
        info.church_id = 0;
        info.language = DataLanguage();

        // An empty reply keeps the old page number and the shown items. Otherwise the label takes
        // the new page and the grid is rebuilt.
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetPrayersByChurch, info, (type, obj) =>
        {
            GetPrayersByChurch reply = obj as GetPrayersByChurch;
            if (reply.pray_content.Length == 0)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210092");
                return;
            }
            Label.text = Page.ToString();

            this.PrayersContent.Clear();
            //清空Grid的内容
            for (int i = 0; i < this.m_prayGrid.transform.childCount; i++)
            {
                // Unity's Destroy is deferred to the end of the frame, so childCount does not
                // shrink during the loop and the index loop reaches every old item.
                Destroy(this.m_prayGrid.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < reply.pray_content.Length; i++)
            {
                this.PrayersContent.Add(reply.pray_content[i]);
            }

            for (int i = 0; i < PrayersContent.Count; i++)
                Additem(i);
            // Asks the grid to lay out the newly added items.
            m_prayGrid.repositionNow = true;
        }, true);
    }

    public void BackPage(UILabel Label)
    {
        int Page = int.Parse(Label.text);
        // Page 1 is the first; from page 1 the method returns without a request. Unlike NextPage,
        // the label changes before the reply arrives, and the grid is cleared whatever the reply
        // holds.
        Page--;
        if (Page < 1)
        {
            return;
        }
        Label.text = Page.ToString();

        m_UIPrayItemLook = null;
        m_UIPrayItemLook = new UIPrayItemLook[ItemCount];

        PGetPrayersByChurch info = new PGetPrayersByChurch();
        info.page_no = Page;
        info.page_size = ItemCount;
        info.church_id = 0;
        info.language = DataLanguage();

        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.GetPrayersByChurch, info, (type, obj) =>
        {
            this.PrayersContent.Clear();
            //清空Grid的内容
            for (int i = 0; i < this.m_prayGrid.transform.childCount; i++)
            {
                Destroy(this.m_prayGrid.transform.GetChild(i).gameObject);
            }


            GetPrayersByChurch reply = obj as GetPrayersByChurch;


            for (int i = 0; i < reply.pray_content.Length; i++)
            {
                this.PrayersContent.Add(reply.pray_content[i]);
            }

            for (int i = 0; i < PrayersContent.Count; i++)
                Additem(i);
            m_prayGrid.repositionNow = true;
        }, true);
    }
    #endregion

    #region data class control
    public void OnChangeMailUIsetName(string inName)
    {
        m_UIPrayListControl.OnChangeMailUIsetName(inName);
    }

    void OnDestroy()
    {
        PrayersContent = null;
        ItemCount = 0;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Maps the UI language to the code sent with requests; any other language sends en.
    /// </summary>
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
    #endregion
}
