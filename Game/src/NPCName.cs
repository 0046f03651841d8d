/*
 * Shows an NPC's name and level badge as an NGUI label floating over the NPC's "head" child. Start
 * builds the label from a prefab under the AnchorCenter object. Each Update moves it over the head
 * and shows it only while the player's Player_Move reports no camera movement and the player is
 * within 10 units.
 */
using UnityEngine;

public class NPCName : MonoBehaviour
{

    public Transform PlayerObj;
    public GameObject UI;
    private float Fomat;
    private Transform Head;
    public GameObject player;
    public string NPC_Name, LV;

    private Camera uiCam;
    public Player_Move m_Player_Move;
    // Use this for initialization
    void Start()
    {

        PlayerObj = this.gameObject.transform;
        Head = PlayerObj.Find("head");
        player = PlayerData.s_PlayerData.m_Player;
		m_Player_Move=player.GetComponentInParent<Player_Move>();
        UI = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Church/Name") as GameObject);
        // The localized name is wrapped in NGUI colour markup, and the sprite name appends LV,
        // e.g. "3" gives "Gem_LV3".
        UI.GetComponentInChildren<UILabel>().text = "[ffff00]" + Localization.Get(NPC_Name) + "[-]";
        UI.GetComponentInChildren<UISprite>().spriteName = "Gem_LV" + LV;
        uiCam = GameObject.Find("Camera").GetComponent<Camera>();

    }
    // Update is called once per frame
    void Update()
    {
        if (PlayerObj == null)
        {
            return;
        }
        if (player == null)
        {
            player = PlayerData.s_PlayerData.m_Player;
        }
        UI.transform.position = WorldToUI(Head.position);
        if (!m_Player_Move.m_BoolCamMove)
        {
            OpenUIName();
        }
        else
        {
            UI.SetActive(false);
        }
    }

    public void OpenUIName()
    {
        if (Vector3.Distance(player.transform.position, PlayerObj.position) < 10f)
        {
            UI.SetActive(true);
        }
        else
        {
            UI.SetActive(false);
        }
    }

    /// <summary>
    /// 世界转UI
    /// </summary>
    /// <param name="point">世界坐标点</param>
    /// <returns>UI坐标点</returns>
    public Vector3 WorldToUI(Vector3 point)
    {
        if (Camera.main == null) return Vector3.zero;
        // The main camera maps the head to viewport space (0 to 1), and the UI camera maps that
        // back to world space, so the label sits over the head on screen.
        var position = Camera.main.WorldToViewportPoint(point);
        return uiCam.ViewportToWorldPoint(position);
    }
    void OnDestroy()
    {
        // The label lives under AnchorCenter rather than under this NPC, so it must be destroyed
        // explicitly.
        Destroy(UI.gameObject);
    }
    public void DestroyGameObject()
    {
        Destroy(this.gameObject);
    }
}
