/*
 * Keeps a name plate over the local player's head. Start builds it under AnchorCenter, with the
 * player's name as its label and a medal icon as its sprite. Each frame Update moves it to the
 * head's screen spot and hides it while the camera moves. The Owen_07 effect is shown only for
 * medal value 10.
 */
using UnityEngine;

public class PlayerName : MonoBehaviour {
    public GameObject UI;
    private Transform Head;
    public GameObject player;
    private Camera uiCam ;
    public Player_Move m_Player_Move;
    public GameObject Effect10;

	// Use this for initialization
    void Start()
    {
        Head = gameObject.transform.Find("head");
        player = this.gameObject;
        m_Player_Move = player.GetComponentInParent<Player_Move>();

        UI = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Church/Name") as GameObject);
        UI.name = "playerName";
        // The [E63F00] and [-] tags are NGUI color markup that tint the name.
        UI.GetComponentInChildren<UILabel>().text = "[E63F00]" + PlayerData.s_PlayerData.Name + "[-]";
        UI.GetComponentInChildren<UISprite>().spriteName = "Gem_LV" + PlayerData.s_PlayerData.Medal.ToString();



        uiCam = GameObject.Find("Camera").GetComponent<Camera>();

        Effect10 = gameObject.transform.FindChild("Owen_07").gameObject;
        OpenEffect();
    }

	// Update is called once per frame
	void Update () {
        UI.transform.position = WorldToUI(Head.position);
        if (!m_Player_Move.m_BoolCamMove)
        {
            UI.SetActive(true);
        }
        else
        {
            UI.SetActive(false);
        }
	}

    public Vector3 WorldToUI(Vector3 point)
    {
        if (Camera.main == null)
        {
            return Vector3.zero;
        }
        // Projects through the main camera to the viewport, then back out through the UI camera,
        // so the plate lands on the same screen spot.
        Vector3 viewportPos = Camera.main.WorldToViewportPoint(point);

        return uiCam.ViewportToWorldPoint(viewportPos);
    }


    //重新整理勳章
    public void InitBadge()
    {
        UI.GetComponentInChildren<UISprite>().spriteName = PlayerData.s_PlayerData.BadgeName;

        if ((int)PlayerData.s_PlayerData.Medal == 10)
        {
            PlayerData.s_PlayerData.Effectswitch = true;
            if (PlayerData.s_PlayerData.Effectswitch)
            {
                Effect10.SetActive(true);
            }
            else
            {
                Effect10.SetActive(false);
            }
        }
    }

    public void OpenEffect()
    {
        if (PlayerData.s_PlayerData.Effectswitch && (int)PlayerData.s_PlayerData.Medal == 10)
        {
            Effect10.SetActive(true);
        }
        else
        {
            Effect10.SetActive(false);
        }
    }
    void OnDestroy()
    {
        // The plate sits under AnchorCenter, not under this object, so without this line it would
        // outlive the player.
        Destroy(UI.gameObject);
    }
}
