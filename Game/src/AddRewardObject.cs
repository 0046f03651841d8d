/*
 * After the tutorial, adds the reward icon prefab under the AnchorBottomR object at a fixed local
 * position, but only while IsGiveTeachingReward is 0. It then sets the flag to 1 so a repeat call
 * adds nothing; TeachingReward later moves it to 2.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AddRewardObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// 在新手教學完成後，增加一個可以領取的獎品icon
    /// </summary>
    public void TeachingEndCanGetReward()
    {
        if (PlayerData.s_PlayerData.IsGiveTeachingReward == 0)
        {
            GameObject    tmp_Reward = NGUITools.AddChild(GameObject.Find("AnchorBottomR"),(GameObject)Resources.Load("Prefab/Teaching/TeachingReward"));
            tmp_Reward.transform.localPosition = new Vector3( 300,550,0); 
            PlayerData.s_PlayerData.IsGiveTeachingReward = 1;

        }
    }

}
