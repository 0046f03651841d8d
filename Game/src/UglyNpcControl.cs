/*
 * Spawns and tracks hostile "Ugly" NPCs around the scene. With no saved NPCs, Update starts a
 * coroutine that waits m_WaitTime seconds and spawns one to three at a random point; saved ones
 * are rebuilt at once in Start. Each spawn drains player spirit, lights indicator icons, shows a
 * notice and starts a repeating Blood overlay. OnDestoryUglyNpc removes a given NPC, grants four
 * items, updates the saved name list and rearms the timer once none remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;
using CodeStage.AntiCheat.ObscuredTypes;
using AnimationOrTween;

public class UglyNpcControl : MonoBehaviour
{

    public List<Transform> m_AllPointList = new List<Transform>();

    /// <summary>
    /// Slots 0 and 1 hold the two NPC variants loaded in Start; Random.Range(0, 2) picks between
    /// them.
    /// </summary>
    private GameObject[] m_UglyNpcPrefab = new GameObject[2];

    public List<GameObject> m_UglyNpc = new List<GameObject>();

    public List<string> m_UglyNpcstring = new List<string>();

    private float m_WaitTime = 180;

    /// <summary>
    /// Set true to make the next Update start one spawn coroutine; Update clears it at once, so
    /// only one starts per arming.
    /// </summary>
    public bool Start_TIme = true;

    private float m_ReSetUglyNpcTime;

    public GameObject UglyNpcShowText;
    //滑鼠紅點或箭頭
    public GameObject[] UI_Ugly = new GameObject[3];
    private Camera uiCam;
    //道具效果
    private List<ItemTableStaticData> AllItem = new List<ItemTableStaticData>();
    void Start()
    {
        m_UglyNpcPrefab[0] = Resources.Load("Model/Ugly_NPC") as GameObject;
        m_UglyNpcPrefab[1] = Resources.Load("Model/Ugly_NPC1") as GameObject;
        // Three indicator slots match the most NPCs one spawn can create; each "MonsterN" object
        // is found by name and hidden until an NPC takes its slot.
        for (int i = 0; i < 3; i++)
        {
            UI_Ugly[i] = GameObject.Find("Monster" + i);
            UI_Ugly[i].SetActive(false);
        }
        m_ReSetUglyNpcTime = Time.time;

        // A non-empty saved list means NPCs were alive before, so they are recreated now instead
        // of after the wait.
        if (PlayerData.s_PlayerData.UglyNPC.Count == 0)
        {
            Start_TIme = true;
        }
        else
        {
            Start_TIme = false;
            OnLoadUglyNpc();
        }

        AddAllItem();
    }

    private void AddAllItem()
    {
        foreach (int key in Game.ItemTableStaticData.s_ItemTableMap.Keys)
        {
            AllItem.Add(Game.ItemTableStaticData.s_ItemTableMap[key]);
        }
    }

    void Update()
    {
        if (Start_TIme)
        {
            StartCoroutine(OnStartUglyNpc());
            Start_TIme = false;
        }

    }

    private IEnumerator OnStartUglyNpc()
    {
        yield return new WaitForSeconds(m_WaitTime);

        // If NPCs already exist when the wait ends, nothing is spawned and the timer is not
        // rearmed.
        if (m_UglyNpc.Count == 0)
        {

            // Integer Random.Range excludes its upper bound, so this gives 1 to 3 NPCs, all placed
            // at the same randomly chosen point.
            int _rangeUgly = UnityEngine.Random.Range(1, 4);

            int _range = UnityEngine.Random.Range(0, m_AllPointList.Count);

            for (int i = 0; i < _rangeUgly; i++)
            {
                int _type = Random.Range(0, 2);

                GameObject _NPC = Instantiate(m_UglyNpcPrefab[_type], m_AllPointList[_range].position, m_UglyNpcPrefab[_type].transform.rotation) as GameObject;
                m_UglyNpc.Add(_NPC);
                _NPC.GetComponent<AIUglyEvil>().m_UglyNpcControl = this;
                m_UglyNpc[i].name = "Ugly_NPC" + i;
                m_UglyNpcstring.Add(_NPC.name);
                // Assigns the same list object, so later changes to m_UglyNpcstring are seen
                // through PlayerData too.
                PlayerData.s_PlayerData.UglyNPC = m_UglyNpcstring;
                ShowSide(i, _range);

                GameObject TUglyNpcEffect = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_idle")) as GameObject;
                TUglyNpcEffect.transform.parent = m_UglyNpc[i].transform;
                TUglyNpcEffect.transform.localPosition = new Vector3(0, 1, 0);

                //滑鼠上面會有箭頭 or 紅點
                UI_Ugly[i].SetActive(true);
            }

            ReduceSpirit(_rangeUgly);

            GameObject _UglyNpcShowText = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/UI/UglyNpcShowText") as GameObject);
            // The notice shows 200 per NPC, e.g. 600 for three.
            _UglyNpcShowText.transform.FindChild("TeleportPlace").GetComponent<UILabel>().text = (200 * _rangeUgly).ToString();

            // Starts at once and repeats every 15 seconds until OnDestoryUglyNpc cancels it.
            InvokeRepeating("OnUglyNpc", 0, 15f);

        }
    }

    private void OnLoadUglyNpc()
    {
        foreach (string st in PlayerData.s_PlayerData.UglyNPC)
        {
            Debug.Log(st);
        }
        // One random point is drawn for all rebuilt NPCs; saved names are only logged, and each
        // NPC gets a fresh index-based name.
        int _range = UnityEngine.Random.Range(0, m_AllPointList.Count);


        for (int i = 0; i < PlayerData.s_PlayerData.UglyNPC.Count; i++)
        {
            int _type = Random.Range(0, 2);

            GameObject _NPC = Instantiate(m_UglyNpcPrefab[_type], m_AllPointList[_range].position, m_UglyNpcPrefab[_type].transform.rotation) as GameObject;
            m_UglyNpc.Add(_NPC);
            _NPC.GetComponent<AIUglyEvil>().m_UglyNpcControl = this;
            m_UglyNpc[i].name = "Ugly_NPC" + i;
            m_UglyNpcstring.Add(_NPC.name);
            ShowSide(i, _range);

            GameObject TUglyNpcEffect = Instantiate(Resources.Load("Effect/Ugly/Ugly_NPC_idle")) as GameObject;
            TUglyNpcEffect.transform.parent = m_UglyNpc[i].transform;
            TUglyNpcEffect.transform.localPosition = new Vector3(0, 1, 0);

            //滑鼠上面會有箭頭 or 紅點
            UI_Ugly[i].SetActive(true);
        }


        // Spirit and the notice apply only when InGame is EnterGame.No; the Blood repeat starts
        // either way.
        if (PlayerData.s_PlayerData.InGame == EnterGame.No)
        {
            //扣除主角的精神值
            ReduceSpirit(PlayerData.s_PlayerData.UglyNPC.Count);

            GameObject _UglyNpcShowText = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/UI/UglyNpcShowText") as GameObject);
            _UglyNpcShowText.transform.FindChild("TeleportPlace").GetComponent<UILabel>().text = (200 * PlayerData.s_PlayerData.UglyNPC.Count).ToString();
        }
        InvokeRepeating("OnUglyNpc", 0, 15f);
    }

    /// <summary>
    /// Sets the NPC's wander rectangle from the name of the spawn point's parent; a parent matching
    /// none of the four names leaves the AINavigation bounds as they were.
    /// </summary>
    public void ShowSide(int count, int range)
    {
        AINavigation _AINavigation = m_UglyNpc[count].GetComponent<AINavigation>();
        if (m_AllPointList[range].parent.name == "ChurchLuckBoxPoint")
        {
            _AINavigation.rightTop = new Vector3(10, -0.2071223f, 10f);
            _AINavigation.leftBottom = new Vector3(-7f, -0.2071223f, -10);
        }
        if (m_AllPointList[range].parent.name == "StaffLuckBoxPoint")
        {
            _AINavigation.rightTop = new Vector3(-180, -0.2071223f, 5);
            _AINavigation.leftBottom = new Vector3(-210f, -0.2071223f, -5);
        }
        if (m_AllPointList[range].parent.name == "PrayLuckBoxPoint")
        {
            _AINavigation.rightTop = new Vector3(125, -0.2071223f, 7);
            _AINavigation.leftBottom = new Vector3(113f, -0.2071223f, -6);
        }
        if (m_AllPointList[range].parent.name == "TreasuryLuckBoxPoint")
        {
            _AINavigation.rightTop = new Vector3(6, -0.2071223f, 150);
            _AINavigation.leftBottom = new Vector3(-5f, -0.2071223f, 130);
        }
    }

    public void ReduceSpirit(int count)
    {
        // Below 1000 spirit nothing is taken; otherwise 200 per NPC, e.g. 1500 with three NPCs
        // becomes 900.
        if (PlayerData.s_PlayerData.Spirit < 1000)
        {
            return;
        }

        PlayerData.s_PlayerData.Spirit -= 200 * count;

        RoleHeadControl _RoleHeadControl = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
        _RoleHeadControl.InitSpiritBar();

    }

    private void OnUglyNpc()
    {
        if (m_UglyNpc.Count != 0)
        {
            // Adds a new Blood UI instance on each tick while any NPC is alive.
            NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/UI/Blood") as GameObject);
        }
    }

    public void OnDestoryUglyNpc(GameObject NPC)
    {
        // The UI position and reward come before Destroy; Unity defers destruction to the end of
        // the frame, so NPC.name is still readable below.
        Vector3 _uiPosition = WorldToUI(NPC.transform.position);
        OnShowItemEffect(_uiPosition);

        Destroy(NPC);
        m_UglyNpc.Remove(NPC);
        m_UglyNpcstring.Remove(NPC.name);
        PlayerData.s_PlayerData.UglyNPC = m_UglyNpcstring;

        // Hides the indicator at the new count, so slots turn off from the highest index whichever
        // NPC was removed: with three NPCs, the first removal hides slot 2.
        int i = PlayerData.s_PlayerData.UglyNPC.Count;
        UI_Ugly[i].SetActive(false);
        if (m_UglyNpc.Count == 0)
        {
            Start_TIme = true;

            CancelInvoke("OnUglyNpc");

        }
    }

    public Vector3 WorldToUI(Vector3 point)
    {
        uiCam = GameObject.Find("Camera").GetComponent<Camera>();
        // Viewport coordinates from the main camera are mapped onto the "Camera" object's camera
        // so the effect starts where the NPC appears on screen; without a main camera the origin
        // is returned.
        if (Camera.main == null)
        {
            return Vector3.zero;
        }

        Vector3 uiPos = Camera.main.WorldToViewportPoint(point);

        return uiCam.ViewportToWorldPoint(uiPos);
    }

    public void OnShowItemEffect(Vector3 inPos)
    {
        // Each removal grants this many items, one of each chosen ID, and the same IDs are passed
        // to the effect.
        int _UglyGetItemCount = 4;

        List<string> _item = new List<string>();
        //設定隨機道具 _UglyGetItemCount 表示需要取得幾個道具
        int[] _num = UtilsScript.Array_RandomNoRepeatElement(AllItem.Count, _UglyGetItemCount);
        for (int i = 0; i < _num.Length; i++)
        {
            _item.Add(AllItem[_num[i]].ItemID.ToString());
            int _AddCount = 1;
            PlayerData.s_PlayerData.AddItem(AllItem[_num[i]].ItemID.ToString(), _AddCount);
        }

        GameObject _GetEffect = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
        GetEffectControl _GetEffectControl = _GetEffect.GetComponent<GetEffectControl>();
        GameObject _HeadIcon = GameObject.Find("HeadIcon").gameObject;
        _GetEffectControl.OnSetInital(_item, inPos, _HeadIcon, true, new Vector4(0.3f, -0.3f, 0.3f, -0.3f));

        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);

    }

    public void OnDestroy()
    {
        AllItem.Clear();
        AllItem = null;
    }
}
