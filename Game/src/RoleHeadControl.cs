using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 主畫面上角的角色頭像控制
/// </summary>
public class RoleHeadControl : MonoBehaviour
{
    /// <summary>
    /// 人物頭像
    /// </summary>
    public UISprite m_PlayerHead;
    /// <summary>
    /// 升級進度
    /// </summary>
    public UISlider m_Spirit;
    /// <summary>
    /// 陳設進度
    /// </summary>
    public UISlider m_TotalSpirit;
    /// <summary>
    /// 升級靈魂數
    /// </summary>
    public UILabel m_SpiritLabel;
    /// <summary>
    /// 陳設階級
    /// </summary>
    public UILabel m_BadgeLabel;
    /// <summary>
    /// 需昇級的魂靈數量
    /// </summary>
    private int NextLevelSpirit;
    /// <summary>
    /// 目前魂靈數
    /// </summary>
    private int NowSpirit;
    /// <summary>
    /// 陳設數量
    /// </summary>
    private int TotleAllSpirit;
    /// <summary>
    /// 目前陳設數量
    /// </summary>
    private int NowTotleSpirit;
    /// <summary>
    /// 目前陳設等級
    /// </summary>
    private int NowBadgeLevel;
    /// <summary>
    /// 顯示目前魂靈數
    /// </summary>
    public UILabel NowSpiritText;
    /// <summary>
    /// 目前頭突的等級圖片
    /// </summary>
    public UISprite m_Badge;
    public static List<Game.ExperienceTableStaticData> Experience = new List<Game.ExperienceTableStaticData>();
    void Start()
    {
        //玩家頭像
        InitHeadIcon();
        //玩家職位與陳設
        InitSpiritBar();
        //玩家頭銜
        InitBadge();
    }
    void Update()
    {

    }
    /// <summary>
    /// 魂靈(階級)、陳設(職位)初始化
    /// </summary>
    public void InitSpiritBar()
    {
        // The bar and percentage compare the lifetime soul total with the next rank's
        // TotalSpiritAmount, not the spendable souls.
        NowSpirit = (int)PlayerData.s_PlayerData.Spirit;//玩家魂靈
        NowBadgeLevel = (int)PlayerData.s_PlayerData.Medal;//玩家職位
        NowTotleSpirit = (int)PlayerData.s_PlayerData.TotalSpirit;//玩家陳設
        //升級基本值
        foreach (int key in Game.ExperienceTableStaticData.s_ExperienceTableMap.Keys)
        {
            TotleAllSpirit = Game.ExperienceTableStaticData.s_ExperienceTableMap[key].TotalSpiritAmount;//陳設數
            if (key == NowBadgeLevel)
            {
                // At the last rank the target is the rank's own amount, otherwise it is key+1's
                // amount. This needs keys to run 1..Count, and Medal must match a key or
                // NextLevelSpirit keeps its old value.
                if (key == Game.ExperienceTableStaticData.s_ExperienceTableMap.Count)
                {
                    NextLevelSpirit = Game.ExperienceTableStaticData.s_ExperienceTableMap[key].TotalSpiritAmount;//需魂靈數
                }
                else
                {
                    NextLevelSpirit = Game.ExperienceTableStaticData.s_ExperienceTableMap[key + 1].TotalSpiritAmount;//需魂靈數
                }
            }
        }
        //設定數值與進度條
        m_TotalSpirit.value = ((float)NowTotleSpirit / (float)NextLevelSpirit);
        // E.g. 450 of 600 gives a bar of 0.75 and "75%". Past the target the label stops at
        // "100%".
        float vSpirit = ((float)NowTotleSpirit / (float)NextLevelSpirit) * 100;
        NowSpiritText.text = (NowTotleSpirit).ToString();
        if ((int)vSpirit > 100)
        {
            m_SpiritLabel.text = "100%";
        }
        else
        {
            m_SpiritLabel.text = ((int)vSpirit).ToString() + "%";
        }
        m_BadgeLabel.text = NowBadgeLevel.ToString();
    }
    /// <summary>
    /// 玩家頭像初始化
    /// </summary>
    public void InitHeadIcon()
    {
        m_PlayerHead.spriteName = PlayerData.s_PlayerData.IconName;
    }
    /// <summary>
    /// 玩家職稱初始化
    /// </summary>
    public void InitBadge()
    {
        m_Badge.spriteName = PlayerData.s_PlayerData.BadgeName;
        PSetCharacter param = new PSetCharacter();
        param.medal = (int)PlayerData.s_PlayerData.Medal;
        param.spirit = PlayerData.s_PlayerData.Spirit;
        param.total_spirit = PlayerData.s_PlayerData.TotalSpirit;
        param.prayer = PlayerData.s_PlayerData.PrayerCount;
        param.use_model = PlayerData.s_PlayerData.UseModel;
        // Sends the current medal to the server, with the other numbers the request sets; the reply is ignored.
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SetCharacter, param, (Datatype, Data) =>
        {
        });
    }
}
