/*
 * On Awake, gives every NPCName in the scene a name picked at random from the pastor table.
 * GetPastorName copies the 200 entries keyed 106001 to 106200 into m_PastorTable. It then picks
 * one index per NPCName and writes each picked entry's NameID into NPC_Name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game;

public class NPCNameControl : MonoBehaviour {

    public NPCName[] _npcnamescript;
    public List<PastorTableStaticData> m_PastorTable = new List<PastorTableStaticData>();

	// Use this for initialization
	void Awake () {
        _npcnamescript = (NPCName[])FindObjectsOfType(typeof(NPCName));
        GetPastorName();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GetPastorName()
    {
        for (int i = 106001; i <= 106200; i++)
        {
            // The list is never cleared, so each call appends another 200 entries.
            m_PastorTable.Add(PastorTableStaticData.s_PastorTableMap[i]);
        }
        int[] _pickedIndexes = UtilsScript.Array_RandomNoRepeatElement(m_PastorTable.Count, _npcnamescript.Length);
        for (int i = 0; i < _pickedIndexes.Length; i++)
        {
            _npcnamescript[i].NPC_Name = m_PastorTable[_pickedIndexes[i]].NameID.ToString();
        }
        
    }

}
