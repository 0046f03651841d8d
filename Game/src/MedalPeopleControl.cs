/*
 * Requests the medal ranking from HttpCache when the component starts and copies the count of each
 * of the first ten ranks into MedalRankcount. The array keeps its old values until the callback
 * arrives.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MedalPeopleControl : MonoBehaviour {
    public RoleControl m_RoleControl;
    public BadgeControl m_BadgeControl;

    public int[] MedalRankcount = new int[10];

    /// <summary>
    /// 第一輪初始化
    /// </summary>
    void Start()
    {
        getMedalRank();    
    }

    void Update () {       
	
	}


    public void getMedalRank()
    {

        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.MedalRank,null, delegate(HttpRequestInfoTYPE arg1, IDynamicData arg2)
        {
            MedalRank rank = arg2 as MedalRank;
            for (int i = 0; i < 10; i++)
            {
                // Expects ranks to hold at least ten entries.
                MedalRankcount[i] = rank.ranks[i].count;                
            }
        });

    }
}
