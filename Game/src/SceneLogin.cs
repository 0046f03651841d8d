/*
 * Login scene that signs a player in with stored credentials, registering new ones first when none
 * exist. Start plays the background music, shows the first-login panel while the teaching-reward
 * flag is 0, and loads the saved account and password. CheckAccAndPasApi logs in, or falls back to
 * registration when both credentials are empty. A successful registration calls CheckAccAndPasApi
 * again. A successful login fetches member info, and the nickname it returns picks the next scene.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SceneLogin : SceneCommon
{
    /// <summary>
    /// Cached credentials: Start loads them from PlayerData, and registration overwrites them.
    /// </summary>
    string Account;
    string Password;
    public GameObject m_FirstLogin;
    public UILabel m_VersionLabel;

    new void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
        if (PlayerData.s_PlayerData.IsGiveTeachingReward == 0)
        {
            m_FirstLogin.SetActive(true);
        }

        // The version table is only checked for being loaded; the label text itself is fixed.
        if (Game.VersionStaticData.s_VersionTableMap != null)
        {
            m_VersionLabel.text = "2.0.6";
        }


        Account = PlayerData.s_PlayerData.Account;
        Password = PlayerData.s_PlayerData.Password;
    }

    public void FastAccAndPasApi()//以手機網卡取帳密註冊
    {
        PRegisterAccount param = new PRegisterAccount();
        // Registration sends empty credentials, and the reply supplies the new account and
        // password.
        param.account = string.Empty;
        param.password = string.Empty;

        HttpCache.Instance.request(HttpRequestInfoTYPE.RegisterAccount, param, (type, obj) =>
            {
                RegisterAccount info = obj as RegisterAccount;

                Account = info.account;
                Password = info.password;

                // The reply's credentials are saved before the error code is checked, so a failed
                // registration still overwrites the saved ones.
                PlayerData.s_PlayerData.Account = Account;
                PlayerData.s_PlayerData.Password = Password;

                if (info.getErrorCode() == ERROR_CODE.SUCCESS)
                {

                    CheckAccAndPasApi();
                }
                else
                {
                    UIMsgControl.s_UIMsgControl.setMsg("210108", false);
                }
            }, true);
    }

    public void CheckAccAndPasApi()//有帳密以帳密登入
    {
        // Registration happens only when both are empty. With just one empty, a login is still
        // attempted.
        if (Account == string.Empty && Password == string.Empty)
        {
            FastAccAndPasApi();
            return;
        }

        PAccountLogin param = new PAccountLogin();
        param.account = Account;
        param.password = Password;
        param.platform = Utility.getPlatform();
        HttpCache.Instance.request(HttpRequestInfoTYPE.AccountLogin, param, (type, obj) =>
            {
                AccountLogin result = obj as AccountLogin;
                // The permission flags are copied before any check. A false canLogin shows its own
                // message instead of the generic failure.
                PlayerData.s_PlayerData.canLogin = result.canLogin;
                PlayerData.s_PlayerData.canPray = result.canPray;
                PlayerData.s_PlayerData.canSendMail = result.canSendMail;
                PlayerData.s_PlayerData.canSpeak = result.canSpeak;
                if (!PlayerData.s_PlayerData.canLogin)
                {
                    UIMsgControl.s_UIMsgControl.setMsg("210104", false);
                }
                else
                {
                    if (result.getErrorCode() == ERROR_CODE.SUCCESS)
                    {
                        GetMemberInfoApi();
                    }
                    else
                    {
                        UIMsgControl.s_UIMsgControl.setMsg("210108", false);
                    }
                }
            }, true);
    }

    public void GetMemberInfoApi()
    {
        HttpCache.Instance.request(HttpRequestInfoTYPE.GetMemberInfo, null, (type, obj) =>
            {
                GetMemberInfo result = obj as GetMemberInfo;
                if (result.getErrorCode() == ERROR_CODE.SUCCESS)//正常連線
                {
                    // An empty nickname leads to character selection and a non-empty one to the
                    // church scene. A null nickname loads neither, but InGame is still reset to 0.
                    if (result.character.nickname == string.Empty)//暱稱不存在
                    {
                        LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.SelectPlayer, 2f);
                    }
                    else if (result.character.nickname != null)//暱稱存在
                    {
                        PlayerData.s_PlayerData.Name = result.character.nickname;
                        LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.Church, 2f);
                    }
                    PlayerData.s_PlayerData.InGame = 0;
                }
            }, true);
    }

}
