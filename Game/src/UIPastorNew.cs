/*
 * Runs a pastor panel whose eight slots all start as hire buttons. HirePastor switches to the hire
 * view and, while the static PastorList is empty, draws six table rows into it and into the
 * ChangePastor labels; newPastor clears and redraws. ChangePastorList disables the chosen button,
 * returns to the list view and records the candidate's PastorID as a string in pastorid. BtnClose
 * and BtnReturn both go back to the list view, and BtnClose also hides this object.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;

public class UIPastorNew : MonoBehaviour
{
    public GameObject[] Pastor;
    public GameObject UIPastorList;
    public GameObject UIHire;
    public GameObject[] ChangePastor;
    public  List<string > pastorid = new List<string>();
    /// <summary>
    /// Static, so candidates survive this panel and a later HirePastor reuses them until newPastor
    /// runs.
    /// </summary>
    public static List<PastorTableStaticData> PastorEmploy = new List<PastorTableStaticData>();
    public static List<PastorTableStaticData> PastorList = new List<PastorTableStaticData>();
    void Start()
    {
        PastorLList();
        UIPastorList.SetActive(true);
        UIHire.SetActive(false);

    }
    
    void Update()
    {
        
    }

    void PastorLList()
    {
        // Inclusive bound: slots 0 to 7, so Pastor needs eight entries.
        for (int i = 0; i <= 7; i++)
        {
            Pastor[i].SetActive(true);
            Pastor[i].transform.FindChild("Main").gameObject.SetActive(false);
            Pastor[i].transform.FindChild("BtnHire").gameObject.SetActive(true);
        }
    }
    public void HirePastor()
    {
        UIPastorList.SetActive(false);
        UIHire.SetActive(true);
        if (PastorList.Count < 1)
        {
            RandomPastor();
        }
    }
    public void ChangePastorList(GameObject go,GameObject btn)
    {
        btn.GetComponent<UIButton>().isEnabled = false;
        btn.GetComponentInChildren<UILabel>().text = "Over";
        UIPastorList.SetActive(true);
        UIHire.SetActive(false);
        // go.name must be an integer index into PastorList: a go named 0 records the first
        // candidate.
        pastorid.Add(PastorList[int.Parse(go.name)].PastorID.ToString());
    }
    public void newPastor()
    {
        // RandomPastor only appends to PastorList, so it is cleared first.
        PastorList.Clear();
        RandomPastor();
    }
    public void RandomPastor()
    {
        PastorEmploy.Clear();
        foreach (int key in PastorTableStaticData.s_PastorTableMap.Keys)
        {
            PastorEmploy.Add(PastorTableStaticData.s_PastorTableMap[key]);//切成list
        }
        // Six indexes are asked for; ChangePastor needs as many entries as are returned.
        int[] randomIndexes = UtilsScript.Array_RandomNoRepeatElement(PastorEmploy.Count, 6);
        for (int i = 0; i < randomIndexes.Length; i++)
        {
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
    
    public void BtnClose()
    {
        UIPastorList.SetActive(true);
        UIHire.SetActive(false);
        this.gameObject.SetActive(false);
    }
    public void BtnReturn()
    {
        UIPastorList.SetActive(true);
        UIHire.SetActive(false);
    }
}
