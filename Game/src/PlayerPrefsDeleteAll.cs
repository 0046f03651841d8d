using UnityEngine;

public class PlayerPrefsDeleteAll : MonoBehaviour {

    #region member
    /// <summary>
    /// Inspector switch that gates every key check in Update; when it is false, Update runs no
    /// branch.
    /// </summary>
    public bool showItmeKey;
        #endregion

    void Start()
    {

    }

    void Update()
    {
        if (showItmeKey)
        {

            if (Input.GetKeyDown(KeyCode.D))
            {
                // Clears every saved preference. PlayerData.s_PlayerData in memory is not changed
                // here.
                PlayerPrefs.DeleteAll();
                Debug.Log("Delete");
            }

            if (Input.GetKeyDown(KeyCode.I))
            {
                Debug.Log("Name:" + PlayerData.s_PlayerData.Name);
                Debug.Log("Duty:" + PlayerData.s_PlayerData.Duty);
                Debug.Log("Spirit:" + PlayerData.s_PlayerData.Spirit);
                Debug.Log("TotalSpirit:" + PlayerData.s_PlayerData.TotalSpirit);

                foreach (string key in PlayerData.s_PlayerData.PrayerList)
                {
                    Debug.Log("PrayerList:" + key);
                }

                // Each inventory entry prints as key, "+", then count; for example, an entry "A"
                // with value 3 logs "A+3".
                foreach (System.Collections.Generic.KeyValuePair<string, int> items in PlayerData.s_PlayerData.ItemList)
                {
                    string item = items.Key;
                    item += "+" + items.Value;

                    Debug.Log(item);
                }

                Debug.Log("UseModel:" + PlayerData.s_PlayerData.UseModel);
                Debug.Log("ChangeModelCount:" + PlayerData.s_PlayerData.ChangeModelCount);
                Debug.Log("Medal:" + PlayerData.s_PlayerData.Medal);

                foreach (System.Collections.Generic.KeyValuePair<string, string> Pastor in PlayerData.s_PlayerData.PastorList)
                {
                    Debug.Log("PastorList:" + Pastor.Key+"+"+Pastor.Value);
                }

                Debug.Log("Music:" + PlayerData.s_PlayerData.Music);
                Debug.Log("PrayerCount:" + PlayerData.s_PlayerData.PrayerCount);
                Debug.Log("Account:" + PlayerData.s_PlayerData.Account);
                // Prints a fixed mask and never reads the stored password.
                Debug.Log("Password:" + "******");

                foreach (string key in PlayerData.s_PlayerData.ReadMailList)
                {
                    Debug.Log("ReadMailList:" + key);
                }

                Debug.Log("GetrewardCount:" + PlayerData.s_PlayerData.GetrewardCount);
                

            }

            if (Input.GetKeyDown(KeyCode.K))
            {
                // Removes only the saved item list key; all other preferences stay.
                PlayerPrefs.DeleteKey("ItemList");
                Debug.Log("Delete Item");
            }

            if (Input.GetKeyDown(KeyCode.G))
            {
                PlayerData.s_PlayerData.IsGiveTeachingReward = 1;
            }



        }
    }
}
