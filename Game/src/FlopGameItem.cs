/*
 * Drives one card in a flip-and-match grid. It shows an item icon loaded by item ID, switches
 * between normal and reward-box sprites, and slides to new positions. It reports a flip and the
 * end of a move to the owning FlopGameControl. The UIToggle value is the face-up state and the
 * BoxCollider decides whether the card can still be clicked or reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlopGameItem : MonoBehaviour
{
    public UITexture m_ItemIcon;

    public UIButton m_BackgroundButton;
    public UISprite m_CheckmarkSprite;

    public GameObject m_FlopFX;

    /// <summary>
    /// The item ID is held in an ObscuredInt from the anti-cheat library and is read back through
    /// getItemID.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_ItemID = 0;

    private string m_IndexBackgroundSpriteName;
    private string m_CheckmarkSpriteName;

    /// <summary>
    /// Sprite names used in reward mode; Awake records the prefab's own sprite names so
    /// OnChangeGameMode can restore them.
    /// </summary>
    private string m_BoxOpenSpriteName = "Country";
    private string m_BoxCloseSpriteName = "NewHeadGift";

    public FlopGameControl m_FlopGameControl;

    private UIToggle m_UIToggle;
    private BoxCollider m_BoxCollider;
    private TweenPosition m_TweenPosition;
    
    void Awake()
    {
        m_UIToggle = this.GetComponent<UIToggle>();

        m_BoxCollider = this.GetComponent<BoxCollider>();

        m_TweenPosition = this.GetComponent<TweenPosition>();

        // These names must be captured before OnChangeRewardMode overwrites the sprites, or game
        // mode could not be restored.
        m_IndexBackgroundSpriteName = this.m_BackgroundButton.normalSprite;

        m_CheckmarkSpriteName = this.m_CheckmarkSprite.spriteName;
    }

    public void setItemIcon(int inItemID)
    {
        m_ItemIcon.mainTexture = null;

        m_ItemID = inItemID;
        
        // The texture path is "Texture/" plus the IconID of the item table entry for inItemID; if
        // the load finds nothing, the ID is logged below and the icon stays empty.
        m_ItemIcon.mainTexture = UnityEngine.Resources.Load("Texture/" + (Game.ItemTableStaticData.s_ItemTableMap[inItemID]).IconID, typeof(Texture2D)) as Texture2D;

     
        if (m_ItemIcon.mainTexture == null)
        {
            Debug.Log(inItemID);
        }
    }

    public void OnChangeGameMode()
    {
        m_BackgroundButton.normalSprite = m_IndexBackgroundSpriteName;

        m_CheckmarkSprite.spriteName = m_CheckmarkSpriteName;
        
        m_ItemIcon.gameObject.SetActive(true);
    }

    public void OnChangeRewardMode()
    {
        m_BackgroundButton.normalSprite = m_BoxCloseSpriteName;

        m_CheckmarkSprite.spriteName = m_BoxOpenSpriteName;

        m_ItemIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tweens from the current local position to inPos, and after the tween's duration tells the
    /// control that this card has finished moving.
    /// </summary>
    public void OnCheangTweenPos(Vector3 inPos)
    {

        m_TweenPosition.from = this.transform.localPosition;

        m_TweenPosition.to = inPos;

        m_TweenPosition.ResetToBeginning();

        m_TweenPosition.Play();

        StartCoroutine(CheangTweenPosCoroutine());
    }

    IEnumerator CheangTweenPosCoroutine()
    {
        yield return new WaitForSeconds(m_TweenPosition.duration);

        m_FlopGameControl.OnCheckMoveFinish();
    }


    public int getItemID()
    {
        return m_ItemID;
    }

    public void OnCheckFlop()
    {
        m_FlopFX.SetActive(true);

        m_FlopGameControl.OnFlopCheck(this);
    }

    /// <summary>
    /// The coroutine is started by name so that StopCoroutine("OnReset") in OnNowResetToggle can
    /// cancel a pending reset.
    /// </summary>
    public void OnResetFlop()
    {
        StartCoroutine("OnReset");
    }

    /// <summary>
    /// isEnabled is switched off and then on, so the button always ends up enabled; only the
    /// collider follows inBool.
    /// </summary>
    public void OnSetBoxCollider(bool inBool)
    {
        m_BackgroundButton.isEnabled = false;

        m_BackgroundButton.isEnabled = true;

        m_BoxCollider.enabled = inBool;
    }

    public bool getBoxColliderStage()
    {
        return m_BoxCollider.enabled;
    }

    /// <summary>
    /// Leaves a flipped card visible for half a second before turning it face down.
    /// </summary>
    IEnumerator OnReset()
    {
        yield return new WaitForSeconds(0.5f);

        OnNowResetToggle(false);
    }

    /// <summary>
    /// Only cards whose collider is still enabled are changed, so cards locked by
    /// OnChangeToggleAndCollider stay face up.
    /// </summary>
    public void OnNowResetToggle(bool IsOpen = false)
    {
        if (m_BoxCollider.enabled == true)
        {
            m_FlopFX.SetActive(IsOpen);

            m_UIToggle.value = IsOpen;

            StopCoroutine("OnReset");
        }
    }

    /// <summary>
    /// Fixes the card face up and stops further clicks on it.
    /// </summary>
    public void OnChangeToggleAndCollider()
    {
        m_UIToggle.value = true;

        m_BoxCollider.enabled = false;
    }

    public bool getUIToggleStage()
    {
        return m_UIToggle.value;
    }
}
