/*
 * Places four pastor NPCs in the church scene, each under an anchor from NPC0 to NPC3, with an
 * AINavigation component bounded to that anchor's area. On the first visit, when
 * PlayerData.PastorList is empty, initPastor picks the prefab numbers at random and records each
 * pastor name against its anchor. On later visits, loadPastorList rebuilds the same pastors from
 * that map, so the same choice is reused.
 */
using UnityEngine;
using System.Collections.Generic;
public class PastorControl : MonoBehaviour {

    public SceneChurch m_SceneChurch;

    void Awake() { 
        if(PlayerData.s_PlayerData.PastorList.Count == 0){
            /*亂數產生4個不同的牧師編號*/
            initPastor();
        }else{
            loadPastorList();
        }
    }

	void Update () {
  
	}

    /// <summary>
    /// 初始化牧師
    /// </summary>
    public void initPastor()
    {
        
        //與路西法建築需要選取random不重複的數字
        int[] pastorNumbers =  UtilsScript.Array_RandomNoRepeatElement(4, 4);
        // Reads pastorNumbers[0] to [3], so the array must hold at least four numbers; slot i uses
        // the anchor named NPC plus i.
        for (int i = 0; i <= 3; i++ )
        {
            //建立多個NPCPastor
            GameObject pastor = (GameObject)Instantiate(Resources.Load("Model/NPCPastor" + pastorNumbers[i]), GameObject.Find("NPC" + i).transform.position, Quaternion.identity);
            // The saved key is the prefab's name with "Npc" for "NPC"; loadPastorList loads the
            // prefab by it.
            pastor.name = "NpcPastor" + pastorNumbers[i];
            pastor.transform.parent = GameObject.Find("NPC" + i).transform;
            pastor.transform.localPosition = Vector3.zero;
            pastor.AddComponent<AINavigation>();
            AINavigation aiNavigation = pastor.GetComponent<AINavigation>();
            // Dictionary.Add throws on a repeated key, so the four numbers must differ; the map is
            // written back through the PastorList property after each add.
            Dictionary<string,string> getPastorList = PlayerData.s_PlayerData.PastorList;
            getPastorList.Add(pastor.name, "NPC" + i);

            PlayerData.s_PlayerData.PastorList = getPastorList;
            //牧師AI隨機移動xyz位置
            if (i == 0)
            {
                aiNavigation.rightTop = new Vector3(10, -0.2071223f, 10);
                aiNavigation.leftBottom = new Vector3(-7, -0.2071223f, -10);
            }
            if (i == 1)
            {
                aiNavigation.rightTop = new Vector3(-180, -0.2071223f, 5);
                aiNavigation.leftBottom = new Vector3(-210, -0.2071223f, -5);
            }
            if (i == 2)
            {
                aiNavigation.rightTop = new Vector3(125, -0.2071223f, 7);
                aiNavigation.leftBottom = new Vector3(113, -0.2071223f, -6);
            }
            if (i == 3)
            {
                aiNavigation.rightTop = new Vector3(6, -0.2071223f, 150);
                aiNavigation.leftBottom = new Vector3(-5, -0.2071223f, 130);
            }
        }
    }

    /// <summary>
    /// 讀取牧師
    /// </summary>
    public void loadPastorList()
    {
        foreach(KeyValuePair<string, string> item in PlayerData.s_PlayerData.PastorList ) {
            //讀取牧師Location
            GameObject pastor = (GameObject)Instantiate(Resources.Load("Model/" + item.Key.Replace("NpcPastor", "NPCPastor")), GameObject.Find(item.Value).transform.position, Quaternion.identity);
            pastor.name = item.Key;
            pastor.transform.parent = GameObject.Find(item.Value).transform;
            pastor.transform.localPosition = Vector3.zero;
            pastor.AddComponent<AINavigation>();
            AINavigation aiNavigation = pastor.GetComponent<AINavigation>();
            //牧師Location
            if (item.Value.Contains("0"))
            {
                aiNavigation.rightTop = new Vector3(10, -0.2071223f, 10);
                aiNavigation.leftBottom = new Vector3(-7, -0.2071223f, -10);
            }
            if (item.Value.Contains("1"))
            {
                aiNavigation.rightTop = new Vector3(-180, -0.2071223f, 5);
                aiNavigation.leftBottom = new Vector3(-210, -0.2071223f, -5);
            }
            if (item.Value.Contains("2"))
            {
                aiNavigation.rightTop = new Vector3(125, -0.2071223f, 7);
                aiNavigation.leftBottom = new Vector3(113, -0.2071223f, -6);
            }
            if (item.Value.Contains("3"))
            {
                aiNavigation.rightTop = new Vector3(6, -0.2071223f, 150);
                aiNavigation.leftBottom = new Vector3(-5, -0.2071223f, 130);
            }
        }
    }
}
