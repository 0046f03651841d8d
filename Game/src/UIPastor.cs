/*
 * Runs a pastor panel with a list of hired pastors and a hire view of random candidates. Start
 * fills IDD with four fixed ids. PastorLList shows them by looking each one up in
 * PastorTableStaticData.s_PastorTableMap, and the slot after them shows a hire button.
 * RandomPastor fills the hire view with EmployCount table rows; picking one puts its PastorID in
 * IDD[3] and rebuilds the list. Every button reaches ButtonClick, which branches on the button's
 * name.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;

public class UIPastor : MonoBehaviour
{
    public GameObject UIPastorList;
    public GameObject UIHire;
    public int[] ID;
    public GameObject[] Pastor;
    public int IDCount;
    public int EmployCount;
    public int ChangeTime;
    public GameObject[] ChangePastor;
    public int[] IDD;

    /// <summary>
    /// Static, so every UIPastor shares these lists and they outlive the panel; RandomPastor only
    /// appends to PastorList, so callers clear it first.
    /// </summary>
    public static List<PastorTableStaticData> PastorItem = new List<PastorTableStaticData>();
    public static List<PastorTableStaticData> PastorEmploy = new List<PastorTableStaticData>();
    public static List<PastorTableStaticData> PastorList = new List<PastorTableStaticData>();

    void Awake()
    {
    }
    void Start()
    {
        // Eight slots, but only the first four get ids; the rest stay 0.
        IDD = new int[8];
        IDD[0] = 106001;
        IDD[1] = 106151;
        IDD[2] = 106114;
        IDD[3] = 106114;
        
        PastorLList();
        Utility.initAllButton(new UIEventListener.VoidDelegate(ButtonClick));
        UIHire.SetActive(false);
    }

    void Update()
    {
        
    }
    void PastorLList()
    {
        PastorItem.Clear();
        // Inclusive bound: with IDCount 3, slots 0 to 3 show pastors from IDD[0..3] and Pastor[4]
        // shows the hire button, so Pastor needs IDCount + 2 entries.
        for (int i = 0; i <= IDCount; i++)
        {
            Pastor[i].SetActive(true);
            Pastor[i].transform.FindChild("Main").gameObject.SetActive(true);
            Pastor[i].transform.FindChild("BtnHire").gameObject.SetActive(false);
            ID[i]=IDD[i];
            // AddItemContent reads PastorItem[seq], so each id must match exactly one table row
            // for slot and list index to line up.
            AddPastorItem(i);
            AddItemContent(i);
        }
        Pastor[IDCount + 1].SetActive(true);
        Pastor[IDCount + 1].transform.FindChild("Main").gameObject.SetActive(false);
        Pastor[IDCount + 1].transform.FindChild("BtnHire").gameObject.SetActive(true);
    }
    /// <summary>
    /// Appends every table row whose PastorID equals ID[seq], in the map's enumeration order.
    /// </summary>
    void AddPastorItem(int seq)
    {
        foreach (int key in PastorTableStaticData.s_PastorTableMap.Keys)
        {
            if (PastorTableStaticData.s_PastorTableMap[key].PastorID == ID[seq])
            {
                PastorItem.Add(PastorTableStaticData.s_PastorTableMap[key]);
            }
        }
    }
    void AddItemContent(int seq)
    {
        UILabel Name = Pastor[seq].transform.FindChild("Main/Label_Name").GetComponent<UILabel>();
        Name.text = Localization.Get(PastorItem[seq].NameID.ToString());

        UILabel Type = Pastor[seq].transform.FindChild("Main/Label_Type").GetComponent<UILabel>();
        Type.text = Localization.Get(PastorItem[seq].TypeNameID.ToString());

        UILabel Spirit = Pastor[seq].transform.FindChild("Main/Label_Spirit").GetComponent<UILabel>();
        Spirit.text = PastorItem[seq].Spirit.ToString();
    }
    public void RandomPastor()//牧師隨機產生
    {
        PastorEmploy.Clear();
        foreach (int key in PastorTableStaticData.s_PastorTableMap.Keys)
        {
            PastorEmploy.Add(PastorTableStaticData.s_PastorTableMap[key]);//切成list
        }
        // The length of the result sets how many ChangePastor slots are filled, so ChangePastor
        // needs at least that many entries.
        int[] randomIndexes = UtilsScript.Array_RandomNoRepeatElement(PastorEmploy.Count,EmployCount);
        for (int i = 0; i < randomIndexes.Length; i++)
        {
            // PastorList keeps slot order, so the candidate shown in ChangePastor[i] is
            // PastorList[i].
            PastorList.Add(PastorEmploy[randomIndexes[i]]);

            UILabel Name = ChangePastor[i].transform.FindChild("Label_Name").GetComponent<UILabel>();
            Name.text = Localization.Get(PastorEmploy[randomIndexes[i]].NameID.ToString());

            UILabel Type = ChangePastor[i].transform.FindChild("Label_Type").GetComponent<UILabel>();
            Type.text = Localization.Get(PastorEmploy[randomIndexes[i]].TypeNameID.ToString());

            UILabel Spirit = ChangePastor[i].transform.FindChild("Label_Spirit").GetComponent<UILabel>();
            Spirit.text = PastorEmploy[randomIndexes[i]].Spirit.ToString();

            UILabel Price = ChangePastor[i].transform.FindChild("Label_PastorPrice").GetComponent<UILabel>();
            Price.text = PastorEmploy[randomIndexes[i]].PastorPrice.ToString();
        }
    }
    public void GetChangePastor(int i)
    {
        print(PastorList[i].PastorID);
        // Only the fourth slot is replaced, in IDD, and the shown list is rebuilt from it.
        IDD[3] = PastorList[i].PastorID;
        PastorLList();
    }
    public void BtnClose()
    {
        Destroy(this.gameObject);
    }
    public void BtnHire()
    {
    }

    public void ButtonClick(GameObject Button)
    {
        // initAllButton in Start routes every "btn" of the scene here, the HUD's too: the scene still handles them.
        SceneCommon.instance.ButtonClick(Button);
        // The names are distinct, so at most one branch below runs; close returns at once.
        if (Button.name == "BtnClose")
        {
            UIPastorList.SetActive(true);
            UIHire.SetActive(false);
            this.gameObject.SetActive(false);
            return;
        }
        if (Button.name == "BtnHire")
        {
            UIPastorList.SetActive(false);
            UIHire.SetActive(true);
            // ChangeTime 1 means candidates are drawn on the first opening only; it then drops to
            // 0 and later openings reuse PastorList, while BtnNew always redraws.
            if (ChangeTime == 1)
            {
                PastorList.Clear();
                RandomPastor();
                ChangeTime = 0;
            }
        }
        if (Button.name == "BtnChange")
        {
            UIPastorList.SetActive(false);
            UIHire.SetActive(true);
            
            if (ChangeTime == 1)
            {
                PastorList.Clear();
                RandomPastor();
                ChangeTime = 0;
            }
        }
        if (Button.name == "BtnReturn")
        {
            UIPastorList.SetActive(true);
            UIHire.SetActive(false);
        }
        if (Button.name == "BtnNew")
        {
            PastorList.Clear();
            RandomPastor();
        }
        if (Button.name == "BtnChangePastor")
        {
            // Disabling the button and labelling it Over stops the same candidate being chosen
            // twice from one draw.
            Button.GetComponent<UIButton>().isEnabled = false;
            Button.GetComponentInChildren<UILabel>().text = "Over";

            // The parent's name must be an integer slot index: a parent named 2 picks
            // PastorList[2]; int.Parse throws otherwise.
            int i = int.Parse(Button.transform.parent.name);

            GetChangePastor(i);
            UIPastorList.SetActive(true);
            UIHire.SetActive(false);
        }
    }
}
