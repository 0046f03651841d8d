/*
 * Handles the start button on the character select screen. BtnStart checks the trimmed name, then
 * sends a set-name request and a set-avatar request without waiting on either. Only the name reply
 * is handled. On success, that reply stores the name and the chosen model in PlayerData, and
 * OnLoadScene plays the closing animation before loading the Church scene. On failure a message is
 * shown and the player stays on the screen.
 */
using UnityEngine;
using Game;
using System;
using System.Collections;
using System.Collections.Generic;


public class SceneSelectPlayer : SceneCommon 
{
    public UIInput m_InputName;
    public SelectPlayerControl m_SelectPlayerControl;

    private int m_Maxlimit = 18;

    public override void Awake()
    {
        base.Awake();
        
    }
    // Use this for initialization
    void Start()
    {
       
    }
   
  
    /// <summary>
    /// 開始遊戲
    /// </summary>
    public void BtnStart()
    {
        if (!OnCheckMsg(getSendName())) 
            return;

        SetCharacterNameApi();
        // SetAvatarApi sends the picked sheep; the name reply stores it in UseModel.
        SetAvatarApi();
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.SelectPlayer);
    }

    private string getSendName()
    {
        return m_InputName.value.Trim();
    }


    /// <summary>
    /// Checks run in order and stop at the first failure: empty, longer than m_Maxlimit, a filtered
    /// word, then any character outside digits, letters and Chinese. The last two show the same
    /// message.
    /// </summary>
    private bool OnCheckMsg(string inMsg)
    {
        if (inMsg.Equals(string.Empty))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210075", false, null, false);
            return false;
        }

        if (NameFilterTableStaticData.OnCheckInputOverLimit(inMsg, m_Maxlimit))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210080", false, null, false);
            return false;
        }

        if (NameFilterTableStaticData.IsFilterWord(inMsg))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210072", false, null, false);
            return false;
        }

        if(!Sky.Components.ValidatorHelper.IsNumericOrLetterOrChinese(inMsg))
        {
            UIMsgControl.s_UIMsgControl.setMsg("210072", false, null, false);
            return false;
        }

        return true;
    }

    public void SetCharacterNameApi()
    {
        PSetCharacterName obj = new PSetCharacterName();
        obj.nickname = getSendName();
        // The callback reads obj.nickname as captured at send time, so the stored name is the one
        // sent even if the input changes before the reply arrives.
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SetCharacterName, obj, delegate(HttpRequestInfoTYPE type, IDynamicData obj1)
        {
            SetCharacterName _SetCharacterName = obj1 as SetCharacterName;
            if (_SetCharacterName.getErrorCode() == ERROR_CODE.SUCCESS)
            {
                Debug.Log("Success");
                PlayerData.s_PlayerData.Name = obj.nickname;
                // Model numbers are the carousel index plus one, so index 0 becomes model 1, the
                // same value SetAvatarApi sent.
                PlayerData.s_PlayerData.UseModel = SelectPlayerControl.m_ShowPlayerindex + 1;
                StartCoroutine(OnLoadScene());
            }
            else if (_SetCharacterName.getErrorCode() == ERROR_CODE.ACCOUNT_EXIST)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210086", false, null, false);
            }
            else if (_SetCharacterName.getErrorCode() == ERROR_CODE.ACCOUNT_TOO_LONG)
            {
                UIMsgControl.s_UIMsgControl.setMsg("210087", false, null, false);
            }
            else
            {
                UIMsgControl.s_UIMsgControl.setMsg("210089", false, null, false);

            }
        }, true);
    }

    IEnumerator OnLoadScene()
    {
        float _closeTime = m_SelectPlayerControl.OnCloseTweenScaleTexture();
        // Waits out the shrink tween plus the character's clip, the sum that
        // OnCloseTweenScaleTexture returns, then 0.2 seconds more.
        yield return new WaitForSeconds(_closeTime+ 0.2f);
        LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.Church, 2f);
    }


    public void SetAvatarApi()
    {
        PSetAvatar obj = new PSetAvatar();
        obj.use_model = SelectPlayerControl.m_ShowPlayerindex + 1;
        Singleton<HttpCache>.Instance.request(HttpRequestInfoTYPE.SetAvatar, obj, null, true);
    }
}
