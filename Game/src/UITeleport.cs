/*
 * Runs the teleport menu. Each of the four button handlers calls TeleporterPlace with a place key,
 * turns its own toggle on and switches the background music. TeleporterPlace plays the teleport
 * sound and adds a TeleportText prefab under AnchorCenter with localized tip and place labels. It
 * then flips Player_Move.isInsider, moves the player to the matching portal object, calls OnRoomIn
 * with its mode and stores the position in Pos. While m_UIOpen is true, the menu destroys itself
 * after each teleport.
 */
using UnityEngine;

public class UITeleport : MonoBehaviour {

    public GameObject player;
    public GameObject TeleportT;

    public UILabel m_TeleportTip;
    public UILabel m_TeleportPlace;

    public Player_Move m_Player_Move;

    public bool m_UIOpen=true;

    void Start ()
    {
    }

    public void StaffT()
    {
        TeleporterPlace("StaffTeleport");

        // Destroy is deferred to the end of the frame, so these lines still run after
        // TeleporterPlace has destroyed the menu.
        UIToggle toggle = GameObject.Find("BtnStaffT").GetComponent<UIToggle>();
        toggle.value = true;
        SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG2);
    }
    public void PrayT()
    {
        TeleporterPlace("PrayTeleport");

        UIToggle toggle = GameObject.Find("BtnPrayT").GetComponent<UIToggle>();
        toggle.value = true;
        SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG3);

    }
    public void ChurchT()
    {

        TeleporterPlace("ChurchTeleport");
        UIToggle toggle = GameObject.Find("BtnChurchT").GetComponent<UIToggle>();
        toggle.value = true;
        SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
    }
    public void TreasuryT()
    {
        TeleporterPlace("TreasuryTeleport");
        UIToggle toggle = GameObject.Find("BtnTreasuryT").GetComponent<UIToggle>();
        toggle.value = true;
        SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG2);
    }



    public void TeleporterPlace(string place)//傳送
    {
        
        SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Tp);
        player = PlayerData.s_PlayerData.m_Player;
        m_Player_Move = PlayerData.s_PlayerData.m_Player.GetComponentInParent<Player_Move>();
        // A new text prefab is added on every teleport.
        TeleportT = NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Church/TeleportText") as GameObject);
        m_TeleportTip = TeleportT.transform.FindChild("TeleportTip").GetComponent<UILabel>();
        m_TeleportPlace = TeleportT.transform.FindChild("TeleportPlace").GetComponent<UILabel>();
        m_TeleportTip.text = Localization.Get("210091");


        // Flipped on every call, even for an unknown key, so two teleports restore the original
        // value.
        m_Player_Move.isInsider = !m_Player_Move.isInsider;
        m_Player_Move.transObject = null;
        switch (place)
        {
            case "ChurchTeleport":
                player.transform.position = GameObject.Find("ChurchPortal").transform.position;
                m_TeleportPlace.text= Localization.Get("210060");
                m_Player_Move.OnRoomIn(Player_Move.TeleportMode.Church);//傳送位置
                break;
            case "PrayTeleport":
                player.transform.position = GameObject.Find("PrayPortal").transform.position;
                m_TeleportPlace.text = Localization.Get("210057");
                m_Player_Move.OnRoomIn(Player_Move.TeleportMode.Prayer);//傳送位置
                break;
            case "TreasuryTeleport":
                player.transform.position = GameObject.Find("TreasuryPortal").transform.position;
                m_TeleportPlace.text = Localization.Get("210059");
                m_Player_Move.OnRoomIn(Player_Move.TeleportMode.Treasury);//傳送位置
                break;
            case "StaffTeleport":
                player.transform.position = GameObject.Find("StaffPortal").transform.position;
                m_TeleportPlace.text = Localization.Get("210058");
                // The staff key maps to TeleportMode.Transfer.
                m_Player_Move.OnRoomIn(Player_Move.TeleportMode.Transfer);//傳送位置
                break;
            default:
                break;
        }
        // Set after the move, so Pos holds the portal position; for an unknown key it holds the
        // unchanged position.
        m_Player_Move.Pos = player.transform.position;
        // m_UIOpen starts true; when false, the menu stays open.
        if (m_UIOpen)
        {
            Destroy(this.gameObject);
        }
        
    }
    public void ClosePanel()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        Destroy(this.gameObject);
    }

}
