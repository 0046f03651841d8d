/*
 * Runs a 5 by 4 pair-matching card game with two modes: a Normal mode with no time limit and a
 * timed Challenge mode. Start builds the grid from one card prefab, and OnGameStart charges the
 * player's Spirit before a countdown deals shuffled pairs of item IDs onto the cards. OnFlopCheck
 * receives each card the player turns, tracks a first and a second pick, scores matches and checks
 * whether the board is cleared. In Challenge mode, Update drives a small state machine held in
 * m_GameMode: the round and monster timers tick down, the monster sequence swaps unmatched cards,
 * a cleared board plays a bonus that adds time and raises the reward, and running out of time pays
 * the score into Spirit and may submit a high score over HTTP. After a round, one card tap hands
 * out random items, and the start button's tween then restarts the flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Game;
public class FlopGameControl : MonoBehaviour {
	/// <summary>
	/// Node is an idle state in which Update does nothing while the monster or bonus coroutines
	/// run. ChallengePlayAgain, ChallengeChangeCard and ChallengeEndGame are handled for one frame
	/// only, because their handlers leave the state at once. The GetReward values mark a finished
	/// round that is waiting for a card tap to claim items.
	/// </summary>
	enum GameType{
		Node,
		Normal,
		NormalGetReward,
		Challenge,
		ChallengePlayAgain,
		ChallengeChangeCard,
		ChallengeEndGame,
		ChallengeGetReward,
	};
	/// <summary>
	/// Width times height gives the 20 card slots. The product must be even, because getCardList
	/// deals the slots as pairs.
	/// </summary>
	ObscuredInt m_Width = 5;//寬度
	ObscuredInt m_Height = 4;//高度
	public FlopGameItem m_CardItemPrefab;//卡片Item
	/// <summary>
	/// Set in Start from the first table key. getRandomCard uses it as the lowest ID it draws.
	/// </summary>
	ObscuredInt m_ItemIndex = 0;//道具起始Index
	public UIGrid m_CardGrid;//UI內容
	private FlopGameItem m_FirstCard;//第一張翻牌
	private FlopGameItem m_SecondCard;//第二張翻牌
	/// <summary>
	/// The last resolved pair is kept so that OnResetOldCard can turn those cards back when the
	/// next first pick is made.
	/// </summary>
	private FlopGameItem m_OldFirstCard;
	private FlopGameItem m_OldSecondCard;
	/// <summary>
	/// Cards for which getBoxColliderStage is true, gathered by OnSelectCanMoveCard as candidates
	/// for the monster swap.
	/// </summary>
	private List<FlopGameItem> m_ChangeCardList = new List<FlopGameItem>();
	private List<FlopGameItem> m_FlopGameItemList = new List<FlopGameItem>();
	/// <summary>
	/// Number of card moves started by OnResetFlopCard. OnCheckMoveFinish counts completions
	/// against this value.
	/// </summary>
	private ObscuredInt m_MoveCardCount = 0;//動畫牌數
	private ObscuredInt m_MoveCardFinishCount = 0;//動畫牌完整數
	private GameType m_GameMode;//模式
	public UIToggle m_ToggleNormal;//普通模式Toggle
	public UIToggle m_ToggleChallenge;//挑戰模式Toggle
	public UILabel m_ModeLabel;//模式名稱Toggle
	public UILabel m_ScoreLabel;//獲得分数Label
	public UILabel m_StartButtonLabel;//開始遊戲Label
	/// <summary>
	/// True only from the end of the countdown until the round ends or is reset. While it is true,
	/// mode switches and menu buttons are blocked.
	/// </summary>
	ObscuredBool m_IsGameing = false;//enable game
	string m_NormalCD = "∞";//普通模式的無限
	/// <summary>
	/// Challenge round length in seconds. It is also shown on the countdown label before a
	/// challenge starts.
	/// </summary>
	ObscuredFloat m_ChallengeCD = 90;//時間CD
	ObscuredFloat m_NowChallengeTime = 0.0f;//現在的時間
	ObscuredFloat m_CheckTime = 0.0f;//確認時間
	/// <summary>
	/// Seconds added by OnAddTime after a Challenge board is cleared.
	/// </summary>
	ObscuredFloat m_ChallengeAddTime = 10;//挑戰模式加時
	public UILabel m_CountdownLabel;//countdownLabel
	TweenColor m_CountdownTweenColor;//countdown
	TweenScale m_CountdownTweenScale;
	ObscuredInt m_Score = 0;//現在分数
	/// <summary>
	/// Points per match. OnResetScoreReward sets it back to m_IndexReward, and each cleared
	/// Challenge board adds m_AddReward, for example 50, then 70, then 90.
	/// </summary>
	ObscuredInt m_Reward = 50;//獎勵
	ObscuredInt m_IndexReward = 50;//獎勵
	ObscuredInt m_AddReward = 20;//遞增獎勵
	Color m_StartButtonLabelColor = Color.green;
	public GameObject m_MonsterMain;//怪物
	public GameObject m_Monster;//怪物
	public UILabel m_MonsterCDLabel;//怪獸CD
	Animation m_MonsterAnimation;//怪物動畫
	/// <summary>
	/// Seconds between monster swaps. m_MonsterNowTime counts down from this value while in
	/// Challenge.
	/// </summary>
	ObscuredFloat m_MonsterCD = 20;//怪物CD
	ObscuredFloat m_MonsterNowTime = 0;//現在怪物時間
	public GameObject m_MonsterEffect;//怪物效果
	public GameObject m_Watie;//配置
	Animation m_WatieAnimation;//配置
	public GameObject m_WatieEffect;//配置效果
	/// <summary>
	/// Spirit charged to start a round. OnGameStart refuses to start a round when the player has
	/// less.
	/// </summary>
	ObscuredInt m_NeedSpirit = 2000;//需求金額
	public FlopGameCountdownTip m_FlopGameCountdownTip;//倒數提示
	public TweenScale m_BtnStartTweenScale ;//開始遊戲
	public UILabel m_AddScoreLabel;//獲得分数Label
	TweenPosition m_AddScoreTweenPositionl;
	Vector3 m_AddScoreLabelUpPos = new Vector3(0, 0.1f, 0);
	TweenAlpha m_AddScoreTweenAlpha;
	public FlopGameModelControl m_FlopGameModelControl ;//flop遊戲model控制
	/// <summary>
	/// Replaced only by a successful MtGetKey response, then sent with the high score update.
	/// </summary>
	ObscuredString m_Key = "000";
	/// <summary>
	/// Filled by the rank query callback started in Start. OnUpdateScore submits only scores above
	/// this value.
	/// </summary>
	ObscuredInt m_HighestScore = 0;
	public GameObject m_PlayGuide;
	public GameObject m_RankObj;
	public FlopGameRankControl m_FlopGameRankControl;
	// Use this for initialization
	void Start () {
		// The item index must be known before any deal, and the card list must exist before
		// OnGameStart, at the end of Start, shows or hides the cards.
		m_ItemIndex =  getItemIndex();
		OnResetScoreReward();
		AddCardItem();
		// Challenge is the default mode. At this point m_IsGameing is false and m_GameMode is
		// Node, so the busy guard lets the switch through.
		OnSetChallengeMode();
		m_StartButtonLabel.text = Localization.Get ("210150");
		// Keeps the label's scene color so that OnResetGame can restore it after the red in-round
		// color.
		m_StartButtonLabelColor = m_StartButtonLabel.color;
		m_MonsterAnimation = m_Monster.GetComponent<Animation>();
		// Each clip gets its own layer, and Unity lets higher layers take precedence when clips
		// overlap during a CrossFade.
		m_MonsterAnimation["idle"].layer = 1;
		m_MonsterAnimation["show"].layer = 2;
		m_MonsterAnimation["attack"].layer = 3;
		m_WatieAnimation =  m_Watie.GetComponent<Animation>();
		m_WatieAnimation["idle"].layer = 1;
		m_WatieAnimation["victory"].layer = 2;
		m_CountdownTweenColor = m_CountdownLabel.GetComponent<TweenColor>();
		m_CountdownTweenScale = m_CountdownLabel.GetComponent<TweenScale>();
		m_AddScoreTweenPositionl = m_AddScoreLabel.gameObject.GetComponent<TweenPosition>();
		m_AddScoreTweenAlpha = m_AddScoreLabel.gameObject.GetComponent<TweenAlpha>();
		// World space is used because callers pass the world positions of cards and labels.
		m_AddScoreTweenPositionl.worldSpace = true;
		// Prompts the player right away to pay for a round.
		OnGameStart();
		// The best score arrives later through OnSetHighestScore.
		m_FlopGameRankControl.OnQueryRankData(OnSetHighestScore);
	}
	void OnSetHighestScore(int inScore){
		m_HighestScore = inScore;

	}
	/// <summary>
	/// Floats the "+value" label from InPos to inEndPos, lifted by m_AddScoreLabelUpPos when IsUP
	/// is true. With IsWait, the callback runs only after the position tween's duration, which lets
	/// OnWatiePlayMovies add time as the label reaches the countdown. Without IsWait, the callback
	/// runs at once.
	/// </summary>
	IEnumerator OnShowGetScoreLabelTip(string inString ,Vector3 InPos ,Vector3 inEndPos ,bool IsUP = true ,bool IsWait = false ,Action inCallBack = null)
	{
		m_AddScoreLabel.text = "+" + inString;
		m_AddScoreTweenPositionl.from = InPos;
		if (IsUP) {
			m_AddScoreTweenPositionl.to = inEndPos + m_AddScoreLabelUpPos;
		}else {
			m_AddScoreTweenPositionl.to = inEndPos ;
		}
		m_AddScoreTweenPositionl.ResetToBeginning();
		m_AddScoreTweenPositionl.Play();
		m_AddScoreTweenAlpha.ResetToBeginning();
		m_AddScoreTweenAlpha.Play();
		if(IsWait){
			yield return new WaitForSeconds(m_AddScoreTweenPositionl.duration);
		}
		if(inCallBack != null)
		inCallBack();
		yield return null;
	}
	// Update is called once per frame
	void Update () {
		// Only Challenge needs per-frame work. Normal mode advances only through card taps.
		OnChallengeStartGame();
	}
	/// <summary>
	/// During a round or while a reward is waiting, the toggle is forced back to the current mode
	/// instead of switching. Otherwise this sets Normal, shows the infinity text, hides the monster
	/// and changes the music.
	/// </summary>
	public void OnSetNormalMode()
	{
		if(OnCheckCanPlayGame()){
			OnCheckGameModeToggle();
			return;
		}
		m_ToggleNormal.value = true;
		m_GameMode = GameType.Normal;
		m_ModeLabel.text = Localization.Get ("210145");
		m_CountdownLabel.text = m_NormalCD ;
		m_MonsterMain.SetActive(false);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG4);
	}
	public void OnSetChallengeMode()
	{
		if(OnCheckCanPlayGame()){
			OnCheckGameModeToggle();
			return;
		}
		m_ToggleChallenge.value = true;
		m_GameMode = GameType.Challenge;
		m_ModeLabel.text = Localization.Get ("210146");
		m_CountdownLabel.text = ((int)m_ChallengeCD).ToString();
		m_MonsterMain.SetActive(true);
		SoundManageTools.s_SoundManageTools.OnPlayBMGSound(SoundManage.BMGMode.BMG5);
	}
	/// <summary>
	/// Any mode other than the two Normal values, including Node, re-selects the Challenge toggle.
	/// </summary>
	void OnCheckGameModeToggle(){
		if(m_GameMode == GameType.Normal || m_GameMode == GameType.NormalGetReward){
			m_ToggleNormal.value = true;
		}else {
			m_ToggleChallenge.value = true;
		}
	}
	/// <summary>
	/// True means the player is busy, either in a running round or with a reward waiting to be
	/// claimed. Mode switches, the start button and the menu buttons all use this as a lock.
	/// </summary>
	bool OnCheckCanPlayGame(){
		if(m_IsGameing || m_GameMode == GameType.NormalGetReward || m_GameMode == GameType.ChallengeGetReward){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Start-button flow. When the player is busy, this either reminds them to claim the reward or
	/// asks whether to abandon the round, and confirming calls OnResetGame without refunding
	/// Spirit. Otherwise it checks the Spirit cost, and after confirmation it deducts the cost and
	/// runs the countdown tip. Only when the countdown ends does it deal cards and set m_IsGameing.
	/// </summary>
	public void OnGameStart(){

		OnSetActiveAtCardList(true);
		if(OnCheckCanPlayGame()){
			if(m_GameMode == GameType.NormalGetReward || m_GameMode == GameType.ChallengeGetReward){
				UIMsgControl.s_UIMsgControl.setMsg("210149",false ,(bool obj)=>{
					CheckCheatingTools.OnChangeAllValuesKey();
				});
			}else {
				UIMsgControl.s_UIMsgControl.setMsg("210155",true ,(bool obj)=>{
					if (obj){
						OnResetGame();
					}else {
						CheckCheatingTools.OnChangeAllValuesKey();
					}

				}, true);
			}
			return;
		}
		// Colliders are disabled while the prompt is open and stay disabled if the player declines
		// or cannot pay.
		OnResetCardBoxCollider(m_FlopGameItemList,false);
		if(PlayerData.s_PlayerData.Spirit < m_NeedSpirit){
			string _str1 = Localization.Get ("210088");
			string _showString = "\n" + Localization.Get ("210158") + "[FF0000]" + m_NeedSpirit + "[-]";
			UIMsgControl.s_UIMsgControl.setMsg(_str1 + _showString,false ,(bool obj)=>{
				CheckCheatingTools.OnChangeAllValuesKey();
			});
			return;
		}
		string _confirmString = Localization.Get ("210156");
		string _costString = "\n" + Localization.Get ("210158") + "[FF0000]" + m_NeedSpirit + "[-]";
		UIMsgControl.s_UIMsgControl.setMsg(_confirmString + _costString,true ,(bool obj)=>{
			if(obj){
				OnResetCardBoxCollider(m_FlopGameItemList,true);
				Debug.Log(PlayerData.s_PlayerData.Spirit);
				PlayerData.s_PlayerData.Spirit -= m_NeedSpirit;
				Debug.Log(PlayerData.s_PlayerData.Spirit);

				// Resetting here makes the labels read zero during the countdown. The reset inside
				// the callback refills the round and monster timers at the moment play begins.
				OnResetScoreReward();
				OnSetActiveAtCardList(true);
				m_FlopGameCountdownTip.OnStartRunTime(()=>{
					OnSetFlopCard();
					OnResetScoreReward();
					m_IsGameing = true;
				});
				m_StartButtonLabel.text = Localization.Get ("210154");
				m_StartButtonLabel.color = Color.red;
			}
		});
	}
	void OnResetGame()
	{
		// Ends a round without payout. It clears the playing flag, restores the start button,
		// re-enables colliders, resets every card toggle and hides the grid. m_GameMode is left
		// unchanged, so callers set it afterwards.
		m_IsGameing = false;
		m_StartButtonLabel.text = Localization.Get ("210150");
		m_StartButtonLabel.color = m_StartButtonLabelColor;
		OnResetCardBoxCollider(m_FlopGameItemList,true);
		OnResetCardToggle(m_FlopGameItemList,false);
		OnSetActiveAtCardList(false);
		OnResetScoreReward();
	}
	/// <summary>
	/// Redeals a fresh set of pairs onto the same card objects after a Challenge board is cleared.
	/// </summary>
	void OnPlayAgain(){
		OnResetCardBoxCollider(m_FlopGameItemList,true);
		OnResetCardToggle(m_FlopGameItemList,false);
		OnSetFlopCard();
	}

	/// <summary>
	/// The countdown label shows the infinity text in the Normal modes and the full challenge
	/// seconds in every other mode.
	/// </summary>
	void OnResetScoreReward()
	{
		CheckCheatingTools.OnChangeAllValuesKey();
		m_ScoreLabel.text = "0";
		m_Score = 0;
		m_Reward = m_IndexReward;
		m_NowChallengeTime = m_ChallengeCD;
		m_CountdownLabel.text = (m_GameMode == GameType.Normal || m_GameMode == GameType.NormalGetReward) ? m_NormalCD : ((int)m_ChallengeCD).ToString();
		OnResetMonster();
	}
	void OnResetMonster(){
		m_MonsterNowTime = m_MonsterCD;
		m_MonsterCDLabel.text = m_MonsterCD.ToString();
	}
	/// <summary>
	/// Setting Node first stops Update from ticking the timers and from starting this coroutine
	/// again on the next frame. The attack clip starts OnShock and OnShowEffect alongside it.
	/// Afterwards, OnResetFlopCard either returns to Challenge at once or leaves that to
	/// OnCheckMoveFinish.
	/// </summary>
	IEnumerator OnMonsterPlayMovies(){
		m_GameMode = GameType.Node;
		m_Monster.SetActive(true);
		m_MonsterAnimation.CrossFade ("show",.2f,PlayMode.StopAll);
		yield return new WaitForSeconds(m_MonsterAnimation["show"].length);
		m_MonsterAnimation.CrossFade ("idle",.2f,PlayMode.StopAll);
		yield return new WaitForSeconds(m_MonsterAnimation["idle"].length);
		m_MonsterAnimation.CrossFade ("attack",.2f,PlayMode.StopAll);
		StartCoroutine(OnShock());
		StartCoroutine(OnShowEffect());
		yield return new WaitForSeconds(m_MonsterAnimation["attack"].length);
		m_MonsterAnimation.CrossFade ("idle",.2f,PlayMode.StopAll);
		yield return new WaitForSeconds(m_MonsterAnimation["run"].length);
		m_Monster.SetActive(false);
		OnResetFlopCard();	
		OnResetMonster();
	}
	/// <summary>
	/// The effect is visible from one seventh of the attack clip to its end. With a 1.4 s clip, it
	/// shows from 0.2 s to 1.4 s.
	/// </summary>
	IEnumerator OnShowEffect(){
		int _limit = 7;
		yield return new WaitForSeconds(m_MonsterAnimation["attack"].length/_limit);
		m_MonsterEffect.SetActive(true);
		yield return new WaitForSeconds(m_MonsterAnimation["attack"].length/_limit * (_limit-1));
		m_MonsterEffect.SetActive(false);
	}
	/// <summary>
	/// Shakes the whole control by offsetting its local position in 10-unit and then 5-unit steps
	/// every 0.05 s, starting halfway through the attack. It ends by setting the position to
	/// Vector3.zero, so the control always comes to rest at zero whatever its position before the
	/// shake.
	/// </summary>
	IEnumerator OnShock(){
		yield return new WaitForSeconds(m_MonsterAnimation["attack"].length/2);
		SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Boom);
		transform.localPosition += Vector3.left * 10;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.right * 10;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.up * 10;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.down * 10;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.left * 5;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.right * 5;
		yield return new WaitForSeconds(.05f);
		transform.localPosition += Vector3.up * 5;
		yield return new WaitForSeconds(.05f);
		transform.localPosition = Vector3.zero;
		yield return new WaitForSeconds(.05f);
	}
	/// <summary>
	/// Bonus sequence after a cleared Challenge board. It hides the cards, plays the victory clip,
	/// floats the label to the countdown and adds time when the label lands, then redeals, resets
	/// the monster timer, raises the reward and resumes Challenge. The "+10" text is a literal, and
	/// m_ChallengeAddTime sets the time actually added.
	/// </summary>
	IEnumerator OnWatiePlayMovies(){
		m_GameMode = GameType.Node;
		OnSetActiveAtCardList(false);
		m_Watie.SetActive(true);
		m_WatieAnimation.CrossFade ("idle",.2f,PlayMode.StopAll);
		yield return new WaitForSeconds(m_WatieAnimation["idle"].length);
		m_WatieAnimation.CrossFade ("victory",.2f,PlayMode.StopAll);
		m_WatieEffect.SetActive(true);
		StartCoroutine(OnShowGetScoreLabelTip("10", m_Watie.transform.position, m_CountdownLabel.transform.position, false,true, OnAddTime));
		yield return new WaitForSeconds(m_WatieAnimation["victory"].length);
		m_WatieAnimation.CrossFade ("idle",.2f,PlayMode.StopAll);
		yield return new WaitForSeconds(m_WatieAnimation["idle"].length);
		m_Watie.SetActive(false);
		m_WatieEffect.SetActive(false);
		OnSetActiveAtCardList(true);
		OnPlayAgain();
		OnResetMonster();
		OnAddReward();
		m_GameMode = GameType.Challenge;
	}
	/// <summary>
	/// In Challenge, both timers drop by Time.deltaTime each frame. The monster timer reaching zero
	/// requests a swap, and round time below zero ends the game. For example, with 0.4 s left and a
	/// 0.5 s frame, the time becomes -0.1, and the next frame switches to ChallengeEndGame. While
	/// the mode is Node, neither timer runs, so animations do not use up round time.
	/// </summary>
	void OnChallengeStartGame()
	{
		if (!m_IsGameing)
			return;
		switch (m_GameMode) {

			case GameType.Challenge:
				if (m_NowChallengeTime >= 0.0f) {
					m_NowChallengeTime -= Time.deltaTime;
					m_CountdownLabel.text = ((int)m_NowChallengeTime).ToString();
					m_MonsterNowTime -= Time.deltaTime;
					m_MonsterCDLabel.text = ((int)m_MonsterNowTime).ToString();
					if (m_MonsterNowTime <= 0.0f) {
						m_GameMode = GameType.ChallengeChangeCard;
					}
				} else {
					m_GameMode = GameType.ChallengeEndGame;
				}
				break;
			case GameType.ChallengePlayAgain:
				StartCoroutine(OnWatiePlayMovies());
				break;
			case GameType.ChallengeChangeCard:
				StartCoroutine(OnMonsterPlayMovies());
				break;
			case GameType.ChallengeEndGame:
				OnChallengeEndGame();
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// The count-up animation starts from the old time before the time is added, so the label
	/// climbs from the old value to the new one.
	/// </summary>
	void OnAddTime()
	{
		StartCoroutine(OnShowAddTimeLabel(m_NowChallengeTime,m_ChallengeAddTime));
		m_NowChallengeTime = m_NowChallengeTime + m_ChallengeAddTime;
	}
	/// <summary>
	/// Splits InAddTime into inShowCount steps over the color tween's duration. With a 1 s
	/// duration, an added time of 10 and 20 steps, the label grows by 0.5 every 0.05 s, for example
	/// from 35.7 up to 45.7, shown as 45. The last line then shows the real timer value.
	/// </summary>
	IEnumerator OnShowAddTimeLabel(float inIndexTime ,float InAddTime ,int inShowCount = 20){
		m_CountdownTweenColor.ResetToBeginning();
		m_CountdownTweenColor.Play();
		m_CountdownTweenScale.ResetToBeginning();
		m_CountdownTweenScale.Play();
		float _WaitTime = m_CountdownTweenColor.duration / inShowCount;
		float _NextTime = InAddTime / inShowCount;
		float _NowTime = inIndexTime;
		for(int i =0 ; i < inShowCount ; ++i){
			_NowTime = _NowTime+ _NextTime;
			m_CountdownLabel.text = ((int)_NowTime).ToString();
			yield return new WaitForSeconds(_WaitTime);
		}
		m_CountdownLabel.text = ((int)m_NowChallengeTime).ToString();
	}
	void OnAddReward(){
		m_Reward = m_Reward + m_AddReward;
	}
	/// <summary>
	/// Stops the round and shows game over. If a cheating flag is set, the payout is skipped
	/// entirely. Otherwise the score is added to Spirit and TotalSpirit, and once the reward tip
	/// and message are closed, the board switches to reward mode, the mode becomes
	/// ChallengeGetReward, and a key is fetched before the score is submitted.
	/// </summary>
	void OnChallengeEndGame(){
		m_IsGameing = false;
		m_CountdownLabel.text = "0";
		m_FlopGameModelControl.OnChangeStateMachine(FlopGameModelControl.StateType.GameOver);
		if(OnCheckCheatingTools()){
			return;
		}
		Debug.Log(PlayerData.s_PlayerData.Spirit);
		PlayerData.s_PlayerData.Spirit = PlayerData.s_PlayerData.Spirit + m_Score;
		PlayerData.s_PlayerData.TotalSpirit = PlayerData.s_PlayerData.TotalSpirit + m_Score;
		Debug.Log(PlayerData.s_PlayerData.Spirit);
		Debug.Log(PlayerData.s_PlayerData.TotalSpirit);
		string _str1 = Localization.Get ("210163");
		// The copy keeps this round's score for the high score request, because OnResetGame zeroes
		// m_Score before the key callback runs.
		ObscuredInt _tpScore = m_Score;
		m_FlopGameCountdownTip.OnEndGameReward(()=>{
			UIMsgControl.s_UIMsgControl.setMsg(_str1 + "[FFFF00]" + m_Score + "[-]",false ,(bool obj)=>{
				OnResetGame();
				OnResetCardSprite(m_FlopGameItemList,false);
				OnSetActiveAtCardList(true);
				m_GameMode = GameType.ChallengeGetReward;
				OnGetKey(()=>{ OnUpdateScore(_tpScore); });
			});
		});
	}
	/// <summary>
	/// When either the speed flag or the value flag is set, this shows a message whose dismissal
	/// quits the application, and returns true.
	/// </summary>
	ObscuredBool OnCheckCheatingTools(){
		if(CheckCheatingTools.IsCrackSpeed || CheckCheatingTools.IsCrackValues){
			UIMsgControl.s_UIMsgControl.setMsg("210162",false ,(bool obj)=>{
				Application.Quit();
			});
			return true;
		}
		return false;
	}
	#region FlopBasicGame
	/// <summary>
	/// In a reward state, a tap claims items instead of playing. A first pick is recorded only
	/// while that card's toggle is on, and tapping the same card again cancels it. On the second
	/// pick, equal IDs lock both cards and add m_Reward, and unequal IDs turn both back. Either
	/// way, the pair becomes the old pair and both picks are cleared.
	/// </summary>
	public void OnFlopCheck(FlopGameItem inItem){
		if(m_GameMode == GameType.NormalGetReward ){
			OnShowItemEffect(inItem.transform.position , GameType.Normal);
			return;
		}
		if(m_GameMode == GameType.ChallengeGetReward ){
			OnShowItemEffect(inItem.transform.position , GameType.Challenge);
			return;
		}
		// Cards that report ID 0 are turned back and take no part in matching.
		if(inItem.getItemID() == 0 ){
			inItem.OnNowResetToggle(false);
			return;
		}
		if(m_FirstCard == null){
			if(inItem.getUIToggleStage()){
				m_FirstCard = inItem;
				// A new first pick turns back the previously resolved pair, except a card that is
				// one of the current picks.
				OnResetOldCard(m_FirstCard  , m_SecondCard);
				SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Ohoh_2_Mid);
			}
		}else {
			if(m_FirstCard.Equals(inItem)){
				m_FirstCard = null;
				m_SecondCard = null;
				OnResetOldCard(m_FirstCard  , m_SecondCard);
				SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Ohoh_2_Mid);
			}else{
				m_SecondCard = inItem;
				if(m_FirstCard.getItemID() == m_SecondCard.getItemID()){
					m_FirstCard.OnChangeToggleAndCollider();
					m_SecondCard.OnChangeToggleAndCollider();
					// For example, with a reward of 70, a score of 140 becomes 210.
					m_Score = m_Score + m_Reward;
					m_ScoreLabel.text = m_Score.ToString();
					StartCoroutine(OnShowGetScoreLabelTip(m_Reward.ToString() , m_SecondCard.transform.position , m_SecondCard.transform.position));
					m_FlopGameModelControl.OnChangeStateMachine(FlopGameModelControl.StateType.WatieAttack);
					OnCheckGameIsEnd();
					// The draw yields 1 to 9999, and modulo 4 picks one of the four cheer sounds.
					int _randomNumber = UnityEngine.Random.Range(1,10000) % 4;
					if(_randomNumber == 0){
						SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Hallelujah_High);
					}else if (_randomNumber == 1){
						SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Hallelujah_Low);
					}else if (_randomNumber == 2){
						SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Amen_High);
					}else if (_randomNumber == 3){
						SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Amen_Low);
					}
                    m_SecondCard.OnResetFlop();
				}else {
					m_FirstCard.OnResetFlop();
					m_SecondCard.OnResetFlop();
					m_FlopGameModelControl.OnChangeStateMachine(FlopGameModelControl.StateType.UglyAttack);
					SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Ohoh_2_Mid);
				}
				m_OldFirstCard = m_FirstCard;
				m_OldSecondCard  = m_SecondCard;
				m_FirstCard = null;
				m_SecondCard =null;
			}
		}
	}
	/// <summary>
	/// The board counts as cleared when no card reports an active collider. In Normal mode, the
	/// mode becomes NormalGetReward, and after the reward tip the cards are shown in reward mode
	/// for claiming. In Challenge, the mode becomes ChallengePlayAgain, which the next Update turns
	/// into the bonus sequence.
	/// </summary>
	void OnCheckGameIsEnd(){
		foreach(FlopGameItem _card in m_FlopGameItemList){
			if(_card.getBoxColliderStage()){
				return;
			}
		}
		if(m_GameMode == GameType.Normal){
			m_GameMode = GameType.NormalGetReward;
			SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Leavel_Up);
			m_FlopGameCountdownTip.OnEndGameReward(()=>{
				OnResetGame();
				OnResetCardSprite(m_FlopGameItemList,false);
				OnSetActiveAtCardList(true);
			});
		}else if(m_GameMode == GameType.Challenge){
			m_GameMode = GameType.ChallengePlayAgain;
			SoundManageTools.s_SoundManageTools.OnPlayObjSound(SoundManage.ObjMode.Leavel_Up);
		}
	}
	/// <summary>
	/// Cards are compared with Equals. An old card equal to either argument is left as is and stays
	/// in its field. The call from the cancel branch passes two nulls, so both old cards are turned
	/// back.
	/// </summary>
	void OnResetOldCard(FlopGameItem inFirstCard , FlopGameItem inSecondCard){
		if(m_OldFirstCard != null){
			if(!m_OldFirstCard.Equals(inFirstCard)){
				if(!m_OldFirstCard.Equals(inSecondCard)){
					m_OldFirstCard.OnNowResetToggle(false);
					m_OldFirstCard = null;
				}
			}
		}
		if(m_OldSecondCard != null){
			if(!m_OldSecondCard.Equals(inFirstCard)){
				if(!m_OldSecondCard.Equals(inSecondCard)){
					m_OldSecondCard.OnNowResetToggle(false);
					m_OldSecondCard = null;
				}
			}
		}
	}
	/// <summary>
	/// The prefab instance itself becomes card 1, and width times height minus one clones are added
	/// under the grid, named CardItem1 to CardItem20 in list order. Each card gets a reference back
	/// to this control.
	/// </summary>
	void AddCardItem()
	{
		string _prefebName = "CardItem";
		int _IndexCount = 1;
		int _addCount = (int) m_Width * (int) m_Height - 1;
		m_CardItemPrefab.m_FlopGameControl = this;
		m_CardItemPrefab.name = _prefebName + _IndexCount.ToString();
		m_FlopGameItemList.Add(m_CardItemPrefab);
		_IndexCount++;
		for (int i = 0; i < _addCount; i++)
		{
			FlopGameItem card = NGUITools.AddChild(m_CardGrid.gameObject, m_CardItemPrefab.gameObject).GetComponent<FlopGameItem>();
			card.m_FlopGameControl = this;
			card.name = _prefebName + _IndexCount.ToString();
			_IndexCount++;
			m_FlopGameItemList.Add(card);
		}
		m_CardGrid.repositionNow = true;
		m_CardGrid.Reposition();
	}
	/// <summary>
	/// Deals by list index, so getCardList must return exactly one ID per card.
	/// </summary>
	void OnSetFlopCard(){
		List<int> _allCardID = getCardList();
		for (int i = 0; i < m_FlopGameItemList.Count; i++)
		{
			m_FlopGameItemList[i].setItemIcon(_allCardID[i]);
		}
	}
	#endregion FlopBasicGame

	#region getItemTable

	int getRank()
	{
		return (int)PlayerData.s_PlayerData.Medal;
	}
	/// <summary>
	/// Returns the first key in the dictionary's enumeration order, or 0 when the table is empty.
	/// </summary>
	int getItemIndex(){
		int _returnNumber = 0 ;
		foreach(int tempKey in ItemTableStaticData.s_ItemTableMap.Keys){
			_returnNumber = tempKey;
			break;
		}
		return _returnNumber;
	}
	int getItemCount(){
		return ItemTableStaticData.s_ItemTableMap.Count;
	}
	/// <summary>
	/// Unity's random generator is reseeded from a new Guid hash on each call. The drawn key lies
	/// in the range from m_ItemIndex up to m_ItemIndex plus count, excluding the top, so the lookup
	/// needs the table keys to fill that range, for example 1001 to 1030 for 30 entries.
	/// </summary>
	int getRandomCard()
	{
		UnityEngine.Random.seed = Guid.NewGuid().GetHashCode();
		int _itemID = UnityEngine.Random.Range(m_ItemIndex, m_ItemIndex + getItemCount());
		return ItemTableStaticData.s_ItemTableMap[_itemID].ItemID;
	}

	/// <summary>
	/// Shuffles in place by swapping each position with a position drawn from the whole list.
	/// </summary>
	void ListRandom(List<int> myList){
		System.Random random=new System.Random();
		int temp = 0;
		int value = 0;
		for (int i = 0; i < myList.Count; i++)
		{
			temp = random.Next(0, myList.Count);
			if (temp != i)
			{
				value = myList[i];
				myList[i] = myList[temp];
				myList[temp] = value;
			}
		}
	}

	/// <summary>
	/// Draws distinct item IDs until it has width times height divided by two of them, adding each
	/// one twice, for example 10 IDs giving 20 entries, then shuffles. Duplicate draws are retried,
	/// so the loop ends only if the table holds at least that many distinct IDs.
	/// </summary>
	List<int> getCardList(){
		int _count = (int) m_Width * (int) m_Height / 2;
		List<int> _returnItemList = new List<int>();
		int i = 0;
		while (i < _count)
		{
			var _tempCard = getRandomCard();
			if (!_returnItemList.Contains(_tempCard))
			{
				_returnItemList.Add(_tempCard);
				_returnItemList.Add(_tempCard);
				i++;
			}
		}
		ListRandom(_returnItemList);
		return _returnItemList;
	}
	#endregion   "getItemTable"
	#region Movies
	/// <summary>
	/// Clears all picks, gathers the unmatched cards and swaps an even number of them in random
	/// pairs, exchanging their names too. With none left, it returns to Challenge at once.
	/// Otherwise, colliders stay off until OnCheckMoveFinish. For example, 7 unmatched cards give 6
	/// chosen cards and 3 swaps, and 1 card stays in place.
	/// </summary>
	void OnResetFlopCard(){
		//清除
		m_MoveCardCount = 0;
		m_MoveCardFinishCount = 0;
		m_OldFirstCard = null;
		m_OldSecondCard = null;
		m_FirstCard = null;
		m_SecondCard = null;
		OnSelectCanMoveCard();
		if(m_ChangeCardList.Count <= 0){
			m_GameMode = GameType.Challenge;
			return;
		}
		OnResetCardBoxCollider(m_ChangeCardList , false);
		m_MoveCardCount = m_ChangeCardList.Count;
		if(m_MoveCardCount % 2 == 1){
			m_MoveCardCount = m_MoveCardCount - 1;
		}
		List<int> selectedIndexList = new List<int>();
		System.Random random = new System.Random();
		int pickedCount = 0;
		// Duplicate indices are retried. The loop ends because m_MoveCardCount never exceeds the
		// list size.
		while (selectedIndexList.Count < m_MoveCardCount)
		{
			int randomIndex = random.Next(m_ChangeCardList.Count); //这是从数组中随机选择一个数的过程
			if (!selectedIndexList.Contains(randomIndex)) 
			{
				selectedIndexList.Add(randomIndex);
				pickedCount++;
			}
		}
		for(int i = 0 ; i < selectedIndexList.Count ; i = i + 2){
			string tempName1 = m_ChangeCardList[selectedIndexList[i]].gameObject.name;
			string tempName2 = m_ChangeCardList[selectedIndexList[i+1]].gameObject.name;
			m_ChangeCardList[selectedIndexList[i+1]].gameObject.name = tempName1;
			m_ChangeCardList[selectedIndexList[i]].gameObject.name = tempName2;
			// Each card of the pair is sent toward the other card's local position.
			m_ChangeCardList[selectedIndexList[i]].OnCheangTweenPos(m_ChangeCardList[selectedIndexList[i+1]].transform.localPosition);
			m_ChangeCardList[selectedIndexList[i+1]].OnCheangTweenPos(m_ChangeCardList[selectedIndexList[i]].transform.localPosition);
		}
	}
	/// <summary>
	/// Each call counts one finished move. When the count reaches m_MoveCardCount, the swapped
	/// cards get their colliders back, the grid repositions smoothly, and Challenge resumes.
	/// </summary>
	public void OnCheckMoveFinish(){
		m_MoveCardFinishCount ++;
		if(m_MoveCardCount <= m_MoveCardFinishCount){
			OnResetCardBoxCollider(m_ChangeCardList , true);
			m_CardGrid.animateSmoothly = true;
			m_CardGrid.repositionNow = true;
			m_CardGrid.Reposition();
			m_GameMode = GameType.Challenge;
		}
	}
	/// <summary>
	/// Claims the reward. It resets the board, restores Normal or Challenge so that taps no longer
	/// claim, and switches the cards back to the game look. It registers OnGameStart on the start
	/// button tween only when no handler exists, so repeated claims do not stack restarts. It
	/// grants the item IDs of 3 to 5 random cards, since the upper bound of Range is excluded, and
	/// spawns an effect that flies to the start button.
	/// </summary>
	void OnShowItemEffect(Vector3 inPos , GameType inGameType){
		OnResetGame();
		m_GameMode = inGameType;
		OnResetCardSprite(m_FlopGameItemList,true);
		if(m_BtnStartTweenScale.onFinished.Count == 0){
			m_BtnStartTweenScale.SetOnFinished(()=>{
				OnGameStart();
			});
		}
		m_FlopGameModelControl.OnChangeStateMachine(FlopGameModelControl.StateType.Idle);
		int _showCount = UnityEngine.Random.Range(3,6);
		List<string> _ResultItemList = new List<string>();
		int[] result = UtilsScript.Array_RandomNoRepeatElement(m_FlopGameItemList.Count , _showCount);
		for (int i = 0; i < result.Length; i++)
		{
			Debug.Log(m_FlopGameItemList[result[i]].getItemID());
            _ResultItemList.Add(m_FlopGameItemList[result[i]].getItemID().ToString());
			int _addCount = 1;
			PlayerData.s_PlayerData.AddItem( m_FlopGameItemList[result[i]].getItemID().ToString() , _addCount);
        }
		GameObject _getEffect = NGUITools.AddChild(GameObject.Find("AnchorCenter") , Resources.Load("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
		GetEffectControl _getEffectControl = _getEffect.GetComponent<GetEffectControl>();
		_getEffectControl.OnSetInital(_ResultItemList , inPos , m_BtnStartTweenScale.gameObject , true , new Vector4(.40f , -.40f , .40f , -.40f));
		SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.GetReward);
	}
	/// <summary>
	/// Calls OnGameStart after the given delay.
	/// </summary>
	IEnumerator OnShowIsStart(float _inTime){
		yield return new WaitForSeconds(_inTime);
		OnGameStart();
	}
	/// <summary>
	/// Spawns the shared get-item effect showing the added seconds and flying to the countdown
	/// label.
	/// </summary>
	void OnShowAddTimeEffect(Vector3 inPos){
		GameObject _getEffect = NGUITools.AddChild(GameObject.Find("AnchorCenter") , Resources.Load("UIPrefab/GetItemEffect/GetEffectControl") as GameObject);
		GetEffectControl _getEffectControl = _getEffect.GetComponent<GetEffectControl>();
		GameObject _afterShow = m_CountdownLabel.gameObject;
		List<string> _ResultItemList = new List<string>(){m_ChallengeAddTime.ToString()};
		_getEffectControl.OnSetInital(_ResultItemList , inPos , _afterShow , false);
	}
	#endregion "Movies"
	#region baseFunciton
	/// <summary>
	/// Rebuilds the swap candidates from cards whose collider stage is true and resets each one's
	/// toggle.
	/// </summary>
	void OnSelectCanMoveCard(){
		m_ChangeCardList.Clear();
		foreach(FlopGameItem _card in m_FlopGameItemList){
			if(_card.getBoxColliderStage()){
				m_ChangeCardList.Add(_card);
				_card.OnNowResetToggle(false);
			}
		}
	}
	void OnSetActiveAtCardList(bool IsOpen){
		for(int i = 0 ; i < m_FlopGameItemList.Count ; ++i){
			m_FlopGameItemList[i].gameObject.SetActive(IsOpen);
		}
	}
	void OnResetCardBoxCollider(List<FlopGameItem> inList ,bool IsOpen){
		foreach(FlopGameItem _card in inList){
			_card.OnSetBoxCollider(IsOpen);
		}
	}
	void OnResetCardToggle(List<FlopGameItem> inList ,bool IsOpen = false){
		foreach(FlopGameItem _card in inList){
			_card.OnNowResetToggle(IsOpen);
		}
	}
	/// <summary>
	/// True selects the in-game look for the cards, and false selects the reward look.
	/// </summary>
	void OnResetCardSprite(List<FlopGameItem> inList ,bool IsGameMode){
		foreach(FlopGameItem _card in inList){
			if(IsGameMode){
				_card.OnChangeGameMode();
			}else {
				_card.OnChangeRewardMode();
			}
		}
	}
	#endregion "baseFunciton"

	#region http
	/// <summary>
	/// The callback runs only on success. A failed request is only logged, so the score is then not
	/// submitted.
	/// </summary>
	void OnGetKey(Action inCallBack)
	{
		PMtGetKey _PMtGetKey = new PMtGetKey();
		HttpCache.Instance.request(HttpRequestInfoTYPE.MtGetKey ,_PMtGetKey , (type, obj) =>
			{
				MtGetKey _mtgetKey = obj as MtGetKey;
				if (_mtgetKey.getErrorCode() != ERROR_CODE.SUCCESS)
				{
					Debug.Log("GetChat : " + _mtgetKey.getLog());
				}
				else
				{
					m_Key = _mtgetKey.key;
					if(inCallBack != null)
						inCallBack();
				}
			} , true);
	}
	/// <summary>
	/// Only scores above the cached best are sent. The cached best is raised before the response
	/// arrives, so it stays raised even if the request fails.
	/// </summary>
	void OnUpdateScore(int inScore)
	{
		if(inScore <= m_HighestScore){
			Debug.Log("inScore not > m_HighestScore ");
			return;
		}
		PMtSetHighestScore _PMtSetHighestScore = new PMtSetHighestScore();
		_PMtSetHighestScore.key = m_Key;
		_PMtSetHighestScore.score = inScore;
			m_HighestScore = inScore;
			HttpCache.Instance.request(HttpRequestInfoTYPE.MtSetHighestScore, _PMtSetHighestScore, (type, obj) =>
			{
					MtSetHighestScore _mtSetHighestScore = obj as MtSetHighestScore;
				if (_mtSetHighestScore.getErrorCode() != ERROR_CODE.SUCCESS)
					{
						Debug.Log("MtSetHighestScore : " + _mtSetHighestScore.getLog());
					}

			} , true);
	}
	#endregion "http"
	#region buttonFunction
	/// <summary>
	/// The menu buttons are ignored while the player is busy. The rank and guide buttons toggle
	/// their panel's visibility.
	/// </summary>
	public void OnOpenRankList()
	{
		if(OnCheckCanPlayGame()){
			return;
		}
		m_RankObj.SetActive(!m_RankObj.activeSelf);
	}
	public void OnOpenPlayGuide()
	{
		if(OnCheckCanPlayGame()){
			return;
		}
		m_PlayGuide.SetActive(!m_PlayGuide.activeSelf);
	}
	public void OnLeave()
	{
		if(OnCheckCanPlayGame()){
			return;
		}
		LoadSceneTool.s_LoadSceneTool.OnLoadScene(LoadSceneTool.SceneList.Church ,2);
	}
	#endregion "buttonFunction"
}
