/*
 * Drives the church scene on top of SceneCommon. Awake creates the player's model and makes sure
 * every helper controller exists on this object. Update reacts to the static
 * Player_Move.OpenUI/UIName pair by opening the matching panel, and postProcessButtonClick routes
 * HUD buttons by GameObject name. Daily state lives in PlayerData: ResetDate is checked on start,
 * after each handled interaction and on resume, and UpdateInfo pushes stats to the server and
 * restores daily counters when a new day is detected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Game;
public class SceneChurch : SceneCommon {
	//遊戲裡面用來網路傳輸的ＵＩ
	public  UIMailNetControl m_UIMailNetControl;
	
	public UIMailTipControl m_UIMailTipControl;
	public UIBibleControl m_UIBibleControl;
	public UIPrayListControl m_UIPrayListControl;
	public UITreasuryControl m_UITreasuryControl;
	public UIChatRoomNetControl m_UIChatRoomNetControl;
	public UIPrayControl m_UIPrayControl;
	public PastorControl m_PastorControl;
	public LuckBoxControl m_LuckBoxControl;
	public UIFriendNetControl m_FriendControl;
	public ADControl m_ADControl;
	public MedalPeopleControl m_MedalPeopleControl;
	
	
	//目前使用者模型
	public UILabel GetItemCount;
	public GameObject player;
	public List<UIChurchMove> m_UIMoveList = new List<UIChurchMove>();
	Vector3 m_NowPlayerPosition = new Vector3(0,0,0);
	
	// Use this for initialization
	void Awake () {
		base.Awake ();
		// The model must exist before the next two lines turn it to face -Z and push its
		// CharacterController one unit down against the colliders below.
		setUseModel();
		UIInitial ();
		player.transform.eulerAngles = new Vector3(0f, -180f,0f ) ;
		player.GetComponent<CharacterController>().Move(Vector3.down);
	}
	
	/// <summary>
	/// Each controller is reused if already attached and added otherwise. The back-reference to
	/// this scene is assigned only to newly added mail, prayer-list, chat and friend controllers.
	/// </summary>
	void UIInitial () {
		m_UIMailNetControl  = GetComponent<UIMailNetControl>();
		if (m_UIMailNetControl == null) {
			m_UIMailNetControl = gameObject.AddComponent<UIMailNetControl>();
			m_UIMailNetControl.m_SceneChurch = this;
		}
		m_UIBibleControl  = GetComponent<UIBibleControl>();
		if (m_UIBibleControl == null) {
			m_UIBibleControl = gameObject.AddComponent<UIBibleControl>();
		}
		m_UIPrayListControl  = GetComponent<UIPrayListControl>();
		if (m_UIPrayListControl == null) {
			m_UIPrayListControl = gameObject.AddComponent<UIPrayListControl>();
			m_UIPrayListControl.m_SceneChurch = this;
		}
		m_UITreasuryControl  = GetComponent<UITreasuryControl>();
		if (m_UITreasuryControl == null) {
			m_UITreasuryControl = gameObject.AddComponent<UITreasuryControl>();
		}
		
		m_UIChatRoomNetControl  = GetComponent<UIChatRoomNetControl>();
		if (m_UIChatRoomNetControl == null) {
			m_UIChatRoomNetControl = gameObject.AddComponent<UIChatRoomNetControl>();
			m_UIChatRoomNetControl.m_SceneChurch = this;
		}
		
		m_PastorControl  = GetComponent<PastorControl>();
		if (m_PastorControl == null) {
			m_PastorControl = gameObject.AddComponent<PastorControl>();
		}
		m_UIPrayControl  = GetComponent<UIPrayControl>();
		if (m_UIPrayControl == null) {
			m_UIPrayControl = gameObject.AddComponent<UIPrayControl>();
		}
		
		m_ADControl  = GetComponent<ADControl>();
		if (m_ADControl == null) {
			m_ADControl = gameObject.AddComponent<ADControl>();
		}
		
		m_LuckBoxControl  = GetComponent<LuckBoxControl>();
		if (m_LuckBoxControl == null) {
			m_LuckBoxControl = gameObject.AddComponent<LuckBoxControl>();
		}
		
		
		// The mail tip is searched for across the whole scene, and if none is found it is taken
		// from the BtnMails object.
		m_UIMailTipControl = FindObjectOfType(typeof(UIMailTipControl)) as UIMailTipControl;
		if(m_UIMailTipControl == null){
			m_UIMailTipControl = GameObject.Find("BtnMails").GetComponent<UIMailTipControl>();
		}
		
		m_FriendControl  = GetComponent<UIFriendNetControl>();
		if (m_FriendControl == null) {
			m_FriendControl = gameObject.AddComponent<UIFriendNetControl>();
			m_FriendControl.m_SceneChurch = this;
		}
		
		m_MedalPeopleControl  = GetComponent<MedalPeopleControl>();
		if (m_MedalPeopleControl == null) {
			m_MedalPeopleControl = gameObject.AddComponent<MedalPeopleControl>();
		}
	}
	
	void Start () {
		GetItemCount.text=PlayerData.s_PlayerData.GetrewardCount.ToString();
		if (PlayerData.s_PlayerData.InGame==1) {
			SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG1);
		}
		CheckTeachingRewardState();
		
		// UpdateInfo runs once unconditionally, and again if ResetDate returns true afterwards.
		UpdateInfo ();
		
		if(PlayerData.s_PlayerData.ResetDate()){
			UpdateInfo ();

		}
	}
	
	void Update () {
		ClickObject();
	}
	/// <summary>
	/// The name checks are independent ifs, not else-if. Spirit, PrayList, OpenTreasuryUI and an
	/// allowed Pray leave OpenUI and UIName set here, while the other branches clear them.
	/// </summary>
	void ClickObject(){
		if(Player_Move.OpenUI){
			//不同物件打開不同UI
			if(Player_Move.UIName == "Spirit"){//打開信仰界面
				m_UIBibleControl.OnOldBible();

			}
			if (Player_Move.UIName=="Bible") {
				m_UIBibleControl.OnNewBible();

				Player_Move.OpenUI=false;
				Player_Move.UIName=string.Empty;
			}
			if(Player_Move.UIName == "Pastor"){
				NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Staff/UIPastor" ) as GameObject);
				Player_Move.OpenUI = false;
				Player_Move.UIName = string.Empty;
			}
			if(Player_Move.UIName == "PrayList"){
				m_UIPrayListControl.OnQueryPrayList();
			}
			
			if(Player_Move.UIName == "OpenTreasuryUI"){
				m_UITreasuryControl.OnTreasuryUI();
			}
			
			if(Player_Move.UIName == "Pray"){
				// When praying is not allowed, the flags are cleared and message 210107 is shown.
				// The return then skips the date check and the pastor initialization for this
				// frame.
				if(!PlayerData.s_PlayerData.canPray){
					Player_Move.OpenUI = false;
					Player_Move.UIName = string.Empty;
					UIMsgControl.s_UIMsgControl.setMsg("210107",false);
					return;
				}
				m_UIPrayControl.OnQueryPray();
			}
			
			if(Player_Move.UIName == "Member"){
				BadgeControl _BadgeControl = NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Staff/UIBadge" ) as GameObject).GetComponent<BadgeControl>();
				_BadgeControl.m_MedalPeopleControl = m_MedalPeopleControl;
				Player_Move.OpenUI = false;
				Player_Move.UIName = string.Empty;
			}

			
			// Contains matches any name that includes the text. LuckBox(Clone) is the name Unity
			// gives the box that LuckBoxControl instantiates from its prefab.
			if(Player_Move.UIName.Contains("NpcPastor")){
				m_UIBibleControl.OnSpirit();
				Player_Move.OpenUI = false;
				Player_Move.UIName = string.Empty;
			}
			
			if(Player_Move.UIName.Contains("LuckBox(Clone)")){
				Player_Move.OpenUI = false;
				Player_Move.UIName = string.Empty;
				m_LuckBoxControl.OnGetLuckBox();
			}
			// The NPC is looked up by the full clicked name, so that name must be unique in the
			// scene. Both characters turn to face each other, and the player's pitch and roll are
			// zeroed so only its yaw remains.
			if(Player_Move.UIName.Contains("Ugly_NPC")){
				AIUglyEvil _UglyNPC = GameObject.Find(Player_Move.UIName).GetComponent<AIUglyEvil>();
				StartCoroutine(OnShock(_UglyNPC));
				_UglyNPC.gameObject.transform.LookAt(player.transform);
				//主角轉向
				player.transform.LookAt(_UglyNPC.gameObject.transform);
				player.transform.eulerAngles = new Vector3(0f,player.transform.eulerAngles.y,0f);
				_UglyNPC._Idle = true;
				Player_Move.OpenUI = false;
				Player_Move.UIName = string.Empty;
			}

			//檢查日期
			if(PlayerData.s_PlayerData.ResetDate()){
				UpdateInfo ();
			}
		}
		
		// This runs every frame regardless of OpenUI, so the pastor list is rebuilt whenever it
		// becomes empty.
		if(PlayerData.s_PlayerData.PastorList.Count ==0){
			m_PastorControl.initPastor();
		}
		
	}

	/// <summary>
	/// Waits half of the player's attack clip, for example 0.6 s for a 1.2 s clip. It then kills
	/// the NPC if HitCoount is 2, and otherwise starts its hurt state unless its hit animation is
	/// already playing.
	/// </summary>
	IEnumerator OnShock(AIUglyEvil _UglyNPC){
		yield return new WaitForSeconds(player.GetComponent<Animation>()["attack"].length/2);
		if(_UglyNPC.HitCoount == 2){
			_UglyNPC._die = true;
		}
		else{
			if(!_UglyNPC.gameObject.GetComponent<Animation>().IsPlaying("hit")){
				_UglyNPC._hurt = true;
			}
		}
	}
	//此爲 SceneCommon的callback
	public override void postProcessButtonClick(GameObject Button){
		if(Button.name == "BtnMails"){
			if(!PlayerData.s_PlayerData.canSendMail){
				UIMsgControl.s_UIMsgControl.setMsg("210105",false);
				return;
			}
			m_UIMailNetControl.OnQueryMail(false);
		}
		if(Button.name == "BtnOptions"){
			NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Option/UIOption" ) as GameObject);
		}
		if(Button.name == "HeadIcon"){
			RoleControl _UIRoleControl =  NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Role/UIRole" ) as GameObject).GetComponent<RoleControl>();
			_UIRoleControl.m_MedalPeopleControl = m_MedalPeopleControl;
		}
		
		if(Button.name == "BtnChat"){
			if(!PlayerData.s_PlayerData.canSpeak){
				UIMsgControl.s_UIMsgControl.setMsg("210106",false);
				return;
			}
			m_UIChatRoomNetControl.OnLoadUIChatRoom();
		}
		
		if(Button.name == "BtnSpace"){
			LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.Space,2);
			// Setting InGame to 1 makes this scene's Start play BMG1 next time, and stops
			// CheckInGame from showing the teaching prompt.
			PlayerData.s_PlayerData.InGame = 1;
		}
		if(Button.name == "MainUICenter"){
			// The broadcast panel opens only when ad textures have been loaded and no panel is
			// open yet, starting at entry 0.
			if(m_ADControl.WebTexturList.Count!=0){
				if(m_ADControl.m_UIBroadcast==null){
					m_ADControl.m_UIBroadcast = NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/UI/UISystemNotice" ) as GameObject).GetComponent<UIBroadcast>();
					m_ADControl.m_UIBroadcast.m_ADControl = m_ADControl;
					m_ADControl.m_UIBroadcast.AddBroadcast(0);	
				}
			}
		}
		if(Button.name == "Btnfriend"){
			m_FriendControl.OnQueryFriendList(false);
		}
		
		if(Button.name == "Btngame"){
			LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.FlopGame,0.2f);
			PlayerData.s_PlayerData.InGame = 1;
		}
		
		if(Button.name == "BtnChurchT"){
			UITeleport _UITeleport = new UITeleport();
			_UITeleport.m_UIOpen = false;
			_UITeleport.ChurchT();
		}else if(Button.name == "BtnPrayT"){
			UITeleport _UITeleport = new UITeleport();
			_UITeleport.m_UIOpen = false;
			_UITeleport.PrayT();
		}else if(Button.name == "BtnStaffT"){
			UITeleport _UITeleport = new UITeleport();
			_UITeleport.m_UIOpen = false;
			_UITeleport.StaffT();
		}else if(Button.name == "BtnTreasuryT"){
			UITeleport _UITeleport = new UITeleport();
			_UITeleport.m_UIOpen = false;
			_UITeleport.TreasuryT();
		}
	}
	
	/// <summary>
	/// Loads the prefab named by PlayerData.Modelfile and records it in PlayerData. It is parented
	/// under the Player object at m_NowPlayerPosition, which is the origin at first, and scaled by
	/// 1.2.
	/// </summary>
	public void setUseModel () {
		//目前使用者模型
		player = Instantiate(Resources.Load(PlayerData.s_PlayerData.Modelfile)) as GameObject;
		PlayerData.s_PlayerData.m_Player=player;
		player.transform.parent = GameObject.Find("Player").transform;
		player.transform.localPosition = m_NowPlayerPosition;
		player.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		
	}
	
	public void resetUseModel(){
		// Keeps the old model's local position so the new model appears where the old one stood.
		// Player_Move and the head icon are then refreshed for the new model.
		if(player != null){
			m_NowPlayerPosition = player.transform.localPosition;
		}
	
		Destroy(player.gameObject);
		setUseModel();
		Player_Move _Player_Move =  FindObjectOfType(typeof(Player_Move)) as Player_Move;
		_Player_Move.setPlayer();
		//更換頭像
		RoleHeadControl _RoleHeadControl = FindObjectOfType(typeof(RoleHeadControl)) as RoleHeadControl;
		_RoleHeadControl.InitHeadIcon();
	}
	
	public void OnSetSendMailName(string inName){
		m_UIMailNetControl.OnSetSendMailName(inName);
	}
	
	public void CheckTeachingRewardState(){
		if(PlayerData.s_PlayerData.IsGiveTeachingReward == 1){
			GameObject _UIGift=NGUITools.AddChild(GameObject.Find("AnchorBottomR"),Resources.Load( "Prefab/Teaching/TeachingReward" ) as GameObject);
			// Placed at (300, 550, 0) relative to the bottom-right anchor.
			_UIGift.GetComponent<Transform>().localPosition = new Vector3(300,550,0);
		}
	}
	
	public void CheckInGame(){//檢查玩家狀態，是否要開啟提示介面
		// The teaching prompt appears only while InGame is 0 and ResetDate returns false.
		if(PlayerData.s_PlayerData.InGame == 0 && PlayerData.s_PlayerData.ResetDate() == false){
			NGUITools.AddChild(GameObject.Find("AnchorCenter"),Resources.Load( "Prefab/Teaching/NewTeaching03" ) as GameObject);
		}
	}
	public void OnChurchUIMove(float inDelayTime){
		foreach(UIChurchMove _UIChurchMove in m_UIMoveList){
			_UIChurchMove.OnRunUIMove(inDelayTime);
		}
	}
	
	
	public void OnApplicationPause(bool paused){
		if(paused){
			// On pause, today's date is stored in the culture's short date format ("d"). On
			// resume, a detected new day refreshes the stats.
			PlayerData.s_PlayerData.FirstTime = System.DateTime.Now.ToString("d");
		}else{
			if(PlayerData.s_PlayerData.ResetDate()){
				UpdateInfo();
			}
		}
	}
	
	
	/// <summary>
	/// Always sends the current spirit, medal, prayer and model values to the server, with no
	/// callback. When ResetDate reports a new day and FirstTime is set, InGame goes back to 0, the
	/// daily reward count goes to 20 and the medal rank is requested again.
	/// </summary>
	public void UpdateInfo () {
		PSetCharacter _PSetCharacter = new PSetCharacter ();
		_PSetCharacter.spirit=PlayerData.s_PlayerData.Spirit;
		_PSetCharacter.total_spirit=PlayerData.s_PlayerData.TotalSpirit;
		_PSetCharacter.medal=PlayerData.s_PlayerData.Medal;
		_PSetCharacter.prayer=PlayerData.s_PlayerData.PrayerCount;
		_PSetCharacter.use_model = PlayerData.s_PlayerData.UseModel;
		HttpCache.Instance.request(HttpRequestInfoTYPE.SetCharacter,_PSetCharacter,null,true);
		if(PlayerData.s_PlayerData.ResetDate() &&PlayerData.s_PlayerData.FirstTime != string.Empty) {
			PlayerData.s_PlayerData.InGame = 0;
			PlayerData.s_PlayerData.GetrewardCount = 20;
			GetItemCount.text = PlayerData.s_PlayerData.GetrewardCount.ToString();
			m_MedalPeopleControl.getMedalRank();
		}
	}
}
