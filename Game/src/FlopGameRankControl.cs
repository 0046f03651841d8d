/*
 * Fetches friends' scores over HTTP and shows them as a ranked list in an NGUI grid, with a
 * separate row for the local player. OnEnable triggers a query at most once every 30 seconds. The
 * response fills a name-to-score dictionary, which is rebuilt in descending score order and then
 * laid out. Row objects are created from a template row and reused, and rows past the number of
 * results are hidden. When the caller passes a callback, the query is used to look up the player's
 * own score instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FlopGameRankControl : MonoBehaviour {

    /// <summary>
    /// Row component added at runtime; its three labels are found by child name in OnInitialItem
    /// rather than set in the inspector.
    /// </summary>
    private class FlopGameRankItem : MonoBehaviour
    {
        public UILabel m_RankLabel;
        public UILabel m_NameLabel;
        public UILabel m_ValueLabel;
        
        public void setRankMsg(string inRank, string inName, string inValue)
        {
            this.m_RankLabel.text = inRank;
            this.m_NameLabel.text = inName;
            this.m_ValueLabel.text = inValue;
        }
    }

    public UIGrid m_RankGrid;

    public GameObject m_PlayerDataPrefab;
    public GameObject m_RankDataPrefab;

    private FlopGameRankItem m_PlayerDataItem;
    private FlopGameRankItem m_RankDataItem;

    private float m_NowTime;
    private float m_WaitTime = 30f;

    /// <summary>
    /// Starts with the template row, so row 0 is the template itself and any extra rows are clones
    /// of it.
    /// </summary>
    private List<FlopGameRankItem> m_RankItemList = new List<FlopGameRankItem>();
    private Dictionary<string, int> m_Rankdic = new Dictionary<string, int>();

    public UILabel m_TipUILabel;

    void Awake()
    {
        //推荐玩家数据
        m_PlayerDataItem = m_PlayerDataPrefab.AddComponent<FlopGameRankItem>();

        OnInitialItem(m_PlayerDataItem);
        
        m_RankDataItem = m_RankDataPrefab.AddComponent<FlopGameRankItem>();

        OnInitialItem(m_RankDataItem);
        //推荐数据item列表
        m_RankItemList.Add(m_RankDataItem);
    }

    void OnInitialItem(FlopGameRankItem inFlopGameRankItem)
    {
        inFlopGameRankItem.m_RankLabel = inFlopGameRankItem.transform.FindChild("RankLabel").GetComponent<UILabel>();

        inFlopGameRankItem.m_NameLabel = inFlopGameRankItem.transform.FindChild("NameLabel").GetComponent<UILabel>();

        inFlopGameRankItem.m_ValueLabel = inFlopGameRankItem.transform.FindChild("ValueLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// Assigns ranks in the order the dictionary's keys are enumerated, creating rows as needed and
    /// hiding unused ones.
    /// </summary>
    void OnResetItem(Dictionary<string, int> dic)
    {
        m_TipUILabel.gameObject.SetActive(false);

        //差值
        int m_Difference = m_RankItemList.Count - dic.Count;

        List<string> m_StringDataList = new List<string>();
        List<int> m_IntDataList = new List<int>();

        foreach (string Key in dic.Keys)
        {
            m_StringDataList.Add(Key);
            m_IntDataList.Add(dic[Key]);
        }
        
        //添加item
        if (m_Difference < 0)
        {
            
            for(int i=0;i<Mathf.Abs(m_Difference);i++)
            {
                m_RankItemList.Add(NGUITools.AddChild(m_RankGrid.gameObject, m_RankDataItem.gameObject).GetComponent<FlopGameRankItem>());
            }
        }

        int m_Ranking = 0;

        int m_Rank = 0;

        for (int i = 0; i < m_RankItemList.Count; i++)
        {
            //设置item 信息
            if (i < dic.Count)
            {
                if (i != 0 && m_IntDataList[i] == m_IntDataList[i - 1])
                {
                    m_Rank++;
                }
                else
                {
                    m_Rank++;
                    m_Ranking = m_Rank;
                }

                // The player's own row is filled when the entry's name matches the local player's
                // name; it is not hidden if no entry matches.
                if (PlayerData.s_PlayerData.Name.Equals(m_StringDataList[i]))
                {
                    m_PlayerDataItem.setRankMsg(m_Ranking.ToString(), m_StringDataList[i], m_IntDataList[i].ToString());
                }

                // With exactly one result, the player row gets that entry with rank "-", the tip
                // label appears, and the method returns before any list row is filled or the grid
                // repositioned.
                if (m_StringDataList.Count == 1)
                {
                    m_PlayerDataItem.setRankMsg("-", m_StringDataList[i], m_IntDataList[i].ToString());

                    m_TipUILabel.gameObject.SetActive(true);
                    return;
                }

                m_RankItemList[i].setRankMsg(m_Ranking.ToString(), m_StringDataList[i], m_IntDataList[i].ToString());

                m_RankItemList[i].gameObject.SetActive(true);

            }
            else
            {
                m_RankItemList[i].gameObject.SetActive(false);
            }
        }

        // Repositioning lays out only the rows that were set active above.
        m_RankGrid.repositionNow = true;
        m_RankGrid.Reposition();
    }

    /// <summary>
    /// Clears the previous results before the request, so the list holds only the latest response.
    /// </summary>
    public void OnQueryRankData(Action<int> inCallBack)
    {
        m_Rankdic.Clear();

        //查询活动排行榜
        PMtGetFriendScore pMtGetFriendScore = new PMtGetFriendScore();

        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.MtGetFriendScore, pMtGetFriendScore, 
            delegate(HttpRequestInfoTYPE type, IDynamicData obj)
        {
            MtGetFriendScore mtGetFriendScore = obj as MtGetFriendScore;

            if (mtGetFriendScore.getErrorCode() != ERROR_CODE.SUCCESS)
            {
               Debug.Log("GetChat : " + mtGetFriendScore.getLog());
            }
            else
            {
                for (int i = 0; i < mtGetFriendScore.nickname.Length; ++i)
                {
                    // Dictionary.Add throws an ArgumentException if the response repeats a
                    // nickname.
                    m_Rankdic.Add(mtGetFriendScore.nickname[i], Convert.ToInt32(mtGetFriendScore.score[i]));

                    // With a callback, the loop stops at the player's entry, passes that score on
                    // and returns, so the list is then neither sorted nor redrawn. If the player's
                    // name is not in the response, the callback is never called and the list is
                    // refreshed as usual.
                    if (inCallBack != null)
                    {
                        if (PlayerData.s_PlayerData.Name.Equals(mtGetFriendScore.nickname[i]))
                        {
                            int inHighestScore = Convert.ToInt32(mtGetFriendScore.score[i]);

                            inCallBack(inHighestScore);

                            Debug.Log("HighestScore  is : " + inHighestScore);

                            return;
                        }
                    }
                }

                DictionarySort(m_Rankdic);

                OnResetItem(m_Rankdic);
            }
        }, true);
    }


    /// <summary>
    ///   对Disctionary 的按值排序 :降序 从大到小
    /// </summary>
    private void DictionarySort(Dictionary<string, int> dic)
    {
        // Builds a list of the pairs, sorts it by value in descending order (s2 compared to s1),
        // then clears the dictionary and re-adds the pairs in that order.
        if (dic.Count > 0)
        {
             // 先将字典模拟的Key value值对得到一个list对象
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>(dic);
            list.Sort((KeyValuePair<string, int> s1, KeyValuePair<string, int> s2) => { return s2.Value.CompareTo(s1.Value); });
 
            dic.Clear();
           
            foreach (KeyValuePair<string, int> kvp in list)
            {
                dic.Add(kvp.Key, kvp.Value);
            }
        }
        
    }

    void OnEnable()
    {
        // m_NowTime starts at 0, so the first enable always queries; later enables within 30
        // seconds of the last query do nothing.
        if (Time.time < m_NowTime)
        {
            return;
        }
        m_NowTime = Time.time + m_WaitTime;

        OnQueryRankData(null);
    }
}
