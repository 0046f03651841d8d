/*
 * Church window for scripture and pastor readings. Start hides the reward button unless a pastor
 * opened the window, and the button appears once the text is scrolled to the end. BtnReward
 * advances the saved page of whichever testament is showing, grants a reward and closes the window
 * 0.2 s later through Update. In pastor mode, PastorName stops the pastor's navigation and turns
 * it toward the player. Closing restores that navigation, while rewarding spins the pastor and
 * removes it from the saved PastorList.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Game;
using UnityEngine;

public class UIChurch : MonoBehaviour
{
    /// <summary>
    /// Timer and flag for the delayed close started by BtnReward.
    /// </summary>
    private float m_CloseTimer = 0f;
    private bool m_IsClosing = false;

    public UIBibleControl m_thisParent;

    public GetReward m_GetReward;

    public GameObject m_BtnLove;
    public UIScrollBar m_ScrollBible;
    public bool PastorClick = false;
    public int PastorInt;
    public GameObject ClickPastor;

    public UILabel m_Label_Bible;
    public UILabel m_Label_Main;

    public UILabel m_TitleLabel;

    private List<ItemTableStaticData> Item = new List<ItemTableStaticData>();

    private List<string> GetItem = new List<string>();

    // Use this for initialization
    void Awake()
    {
        
    }

    void Start ()
    {
        if (!PastorClick)
        {
            m_BtnLove.SetActive(false);
        }
        m_GetReward = GetComponent<GetReward>();
        if (m_GetReward == null)
        {
            m_GetReward = gameObject.AddComponent<GetReward>();
        }
    }

    void Update()
    {
        if (m_IsClosing)
        {
            m_CloseTimer += Time.deltaTime;
            if (m_CloseTimer >= 0.2f)
            {
                // Destroy is called on each frame after the delay until the object is gone.
                Destroy(gameObject);
            }
        }
    }

    public void BtnClose()
    {
        if (PastorClick)
        {
            // Re-enables the navigation that PastorName turned off.
            ClickPastor.GetComponent<NavMeshAgent>().enabled = true;
            ClickPastor.GetComponent<AINavigation>().enabled = true;
            PastorClick = false;
        }
        // Closed unread: the next reward turns no page of this testament.
        m_thisParent.OldBiblebool = m_thisParent.NewBiblebool = false;
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
		Destroy (gameObject);
    }

    //UI正下方獎勵物件
    public void BtnReward()
    {
        // m_IsClosing makes the page advance and the reward happen once per window, even on repeated
        // taps.
        if (!m_IsClosing)
        {
            if (m_thisParent.OldBiblebool)
            {
                PlayerData.s_PlayerData.OldBiblePage++;
                m_thisParent.OldBiblebool = false;
            }
            else if (m_thisParent.NewBiblebool)
            {
                PlayerData.s_PlayerData.NewBiblePage++;
                m_thisParent.NewBiblebool = false;
            }
            // The reward is spawned at the reward button's position.
            m_GetReward.GetRewardItem(m_BtnLove.transform.position);

        }
        m_IsClosing = true;


        if (PastorClick)
        {
            ClickPastor.GetComponent<Animation>().CrossFade("idle");
            //巡邏點繞一圈
            TweenRotation tr = ClickPastor.GetComponent<TweenRotation>();
            // Spins the pastor one full turn from its current heading.
            tr.from = new Vector3(0, ClickPastor.transform.eulerAngles.y, 0);
            tr.to = new Vector3(0, ClickPastor.transform.eulerAngles.y + 360, 0);
            tr.Play();
            // Turning the collider off stops the pastor from being clicked again.
            ClickPastor.GetComponent<CapsuleCollider>().enabled = false;
            Dictionary<string, string> js = PlayerData.s_PlayerData.PastorList;
            js.Remove(ClickPastor.name);
            // The dictionary is written back through PlayerData after the removal.
            PlayerData.s_PlayerData.PastorList = js;
            PastorClick = false;

        }
    }


    public void OnValueChagne()
    {
        // A value of 1 means the scroll bar is at its end; nothing here hides the button again.
        if (m_ScrollBible.value == 1)
        {
            m_BtnLove.SetActive(true);
        }
    }

    public void PastorName(string name)
    {
        // Finds the pastor by object name, stops its navigation and faces it toward the player.
        ClickPastor = GameObject.Find(name);
        NPCName PastorName = ClickPastor.GetComponent<NPCName>();
        ClickPastor.GetComponent<NavMeshAgent>().enabled = false;
        ClickPastor.GetComponent<AINavigation>().enabled = false;
        ClickPastor.transform.LookAt(PastorName.player.transform);
    }

    
}
