/*
 * Drives the options panel: music and sound-effect toggles, returning to the main screen,
 * switching server and quitting. Each toggle click writes the new flag to PlayerData and then
 * redraws both on/off backgrounds from PlayerData, so the panel shows the stored values. Turning a
 * toggle off also tells SoundManageTools to stop that sound. Switching server and quitting first
 * ask for confirmation through UIMsgControl and act only on a yes.
 */
using UnityEngine;
using Game;

public class OptionControl : MonoBehaviour {

	public GameObject m_MainLevel;
	public GameObject m_UIMain;
	public GameObject m_UI01;
	public GameObject m_UI02;
	public GameObject m_UI03;
    public GameObject m_UI04;
	
	public GameObject m_MusicOpenButton;
	public GameObject m_MusicCloseButton;
	public GameObject m_AudioOpenButton;
	public GameObject m_AudioCloseButton;
	
	/// <summary>
	/// Local copies of the PlayerData flags, refreshed by each initMusicAudioSetting call.
	/// </summary>
	private bool m_SetMusic = true;
	private bool m_SetAudio = true;

	public GameObject	_musicOpenBG;
	public GameObject	_musicClosedBG;
	public GameObject	_AudioOpenBG;
	public GameObject	_AudioClosedBG;

	void Start () {
		initMusicAudioSetting();
		AddButtonListener(m_MusicOpenButton);
		AddButtonListener(m_MusicCloseButton);
		AddButtonListener(m_AudioOpenButton);
		AddButtonListener(m_AudioCloseButton);
	}
	
	
	/// <summary>
	/// Shows the main UI and level and hides all four sub-panels, whichever of them was open.
	/// </summary>
	public void ShowMain()
	{
		m_UIMain.SetActive(true);
		m_MainLevel.SetActive(true);
		m_UI01.SetActive(false);
		m_UI02.SetActive(false);
		m_UI03.SetActive(false);
        m_UI04.SetActive(false);

	}
	
	void AddButtonListener(GameObject inButton)
	{
		if(inButton != null)
		{
			UIEventListener tmp_listener = inButton.GetComponent<UIEventListener>();
			if(tmp_listener != null)
			{
				// Buttons without a UIEventListener are skipped and never reach OnClick.
				tmp_listener.onClick += OnClick;
			}
		}
	}

	public void initMusicAudioSetting(){
		m_SetMusic = PlayerData.s_PlayerData.Music;
		m_SetAudio = PlayerData.s_PlayerData.Audio;
		
		//--------------------------------------------------------背景音樂
		if(m_SetMusic){
			_musicOpenBG.SetActive(true);
			_musicClosedBG.SetActive(false);
		}else{
			_musicOpenBG.SetActive(false);
			_musicClosedBG.SetActive(true);
		}
		//--------------------------------------------------------音效
		if(m_SetAudio){
			_AudioOpenBG.SetActive(true);
			_AudioClosedBG.SetActive(false);
		}else{
			_AudioOpenBG.SetActive(false);
			_AudioClosedBG.SetActive(true);
		}
	}
	
	public void OnClose(){
		Destroy(gameObject);
	}

    void OnClick(GameObject inSource)
    {

        // Compares by object reference, not by name; the branches are separate ifs, so a button
        // assigned to two fields triggers both.
        if (inSource == m_MusicOpenButton)
        {
            PlayerData.s_PlayerData.Music = true;
            initMusicAudioSetting();
        }

        if (inSource == m_MusicCloseButton)
        {
            PlayerData.s_PlayerData.Music = false;
            initMusicAudioSetting();
            SoundManageTools.s_SoundManageTools.OnCloseBMG();
        }

        if (inSource == m_AudioOpenButton)
        {
            PlayerData.s_PlayerData.Audio = true;
            initMusicAudioSetting();
        }

        if (inSource == m_AudioCloseButton)
        {
            PlayerData.s_PlayerData.Audio = false;
            initMusicAudioSetting();
            SoundManageTools.s_SoundManageTools.OnCloseAudio();
        }

    }

    //------------------------------------------------------------------------------更換伺服器

    public void OnReLoadLogin()
    {

        UIMsgControl.s_UIMsgControl.setMsg("210110", true, (obj) =>
        {
            if (obj)
            {
                // The server mode is switched before the first scene is reloaded.
                HttpConfig.ServerMode = HttpConfig.ServerState.OfficialServer;
                LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.FirstScene, 2.0f);

            }
        });
    }

    //------------------------------------------------------------------------------離開遊戲
    public void OnQuitGame()
    {
        UIMsgControl.s_UIMsgControl.setMsg("210111", true, (obj) =>
        {
            if (obj)
            {
                Application.Quit();
            }
        });
    }

	/// <summary>
	/// Clears the panel references when this panel is destroyed, for example through OnClose.
	/// </summary>
	void OnDestroy(){
		m_MainLevel = null;
		m_UIMain = null;
		m_UI01 = null;
		m_UI02 = null;
		m_UI03 = null;
        m_UI04 = null;
    
	}
}
