using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Deleplayeralldata : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void deletealldata()
    {
        // Removes every PlayerPrefs key, not only the player data.
        PlayerPrefs.DeleteAll();
        Debug.Log("good!!");
    }

    public void SetPlayerSpirit()
    {
        PlayerData.s_PlayerData.TotalSpirit = 500000;
    }

}
