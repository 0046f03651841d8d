/*
 * Plays UI, object and background-music sounds by name, loading each as a prefab from the
 * Resources path "Audio/" plus the enum member's name on first use. Every public play method ends
 * in OnSound, which checks the player's sound settings and caches the prefab's AudioSource in
 * SoundMap. OnSound also registers each new source with either the effect pool or the music pool,
 * then spawns from that pool. OnCloseBMG and OnCloseAudio despawn through the pools, while
 * OnClearAll empties only the name cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManage : MonoBehaviour {

	/// <summary>
	/// Member names double as resource names, because OnSound loads by ToString().
	/// </summary>
	public enum UIMode
	{
		Node,
		ButtonCareClick,
		Keyin,
		OpenDoor,
		Shiny,
		ButtonOpen,
		ButtonClose,
		SelectPlayer,
		GetReward,
		DedicateItem,
		UIClick,
		UIClose
	}
	
	public enum ObjMode
	{
		Node,
		FloorClick,
		OpenDoor,
		UIClick,
		Sacred,
		Glory,
		Tp,
		Tp2,
		NPC_Laughter,
		NPC_Hollo,
		Leavel_Up,
		Amen_High,
		Amen_Low,
		Hallelujah_High,
		Hallelujah_Low,
		Hello_High,
		Hello_Low,
		Hi_High,
		Hi_Low,
		Boom,
		Ohoh_2_Mid
	}

	public enum BMGMode
	{
		Node,
		BMG1,
		BMG2,
		BMG3,
		BMG4,
		BMG5
	}
	
	public UIMode SoundUIMode;
	
	[HideInInspector]
	public ObjMode SoundObjMode;
	
	[HideInInspector]
	public BMGMode SoundBMGMode;
	
	
	/// <summary>
	/// A key's presence means its pool was already created, so OnCreatePrefabPool runs once per
	/// name until OnClearAll.
	/// </summary>
	private Dictionary<string, AudioSource> SoundMap = new Dictionary<string, AudioSource>();
	
	private GamePoolManager.PoolAudioSource m_PoolAudioSource = new GamePoolManager.PoolAudioSource();
	
	private GamePoolManager.PoolBMGSource m_PoolBMGSource = new GamePoolManager.PoolBMGSource();
	
	public void OnPlayUISound(UIMode inMode){
		
		OnPlayUISound(inMode, Vector2.one);
	}
	
	public void OnPlayUISound(UIMode inMode, Vector2 inPitchRange){
		
		OnSound(inMode.ToString(), Vector3.zero, inPitchRange);
	}
	
	public void OnPlayObjSound(ObjMode inMode){
		
		OnPlayObjSound(inMode, Vector3.zero);
	}
	
	public void OnPlayObjSound(ObjMode inMode, Vector3 inPos){
		
		OnPlayObjSound(inMode, inPos, Vector2.one);
	}
	
	public void OnPlayObjSound(ObjMode inMode, Vector3 inPos, Vector2 inPitchRange){
		
		OnSound(inMode.ToString(), inPos, inPitchRange);
	}
	
	public void OnPlayBMGSound(BMGMode inMode){
		
		// Music passes Vector2.one only to fill the signature; the music pool's OnSpawn uses just
		// the source.
		OnSound(inMode.ToString(), Vector3.zero, Vector2.one, true);
	}
	
	private void OnSound(string inSoundName, Vector3 inPos, Vector2 inPitchRange, bool IsBMG = false){
		
		// An empty name or a single space plays nothing.
		if(string.IsNullOrEmpty(inSoundName) || inSoundName == " "){
			
			return;
		}
		
		// The Music setting gates music, and the Audio setting gates every other sound.
		if(IsBMG && !PlayerData.s_PlayerData.Music){
			
			return;
		}
		
		if(!IsBMG && !PlayerData.s_PlayerData.Audio){
			
			return;
		}
		
		AudioSource theAudioSource = null;
		
		if(!SoundMap.TryGetValue(inSoundName, out theAudioSource)){
		
			GameObject theAudioSourcePrefab = Resources.Load("Audio/" + inSoundName) as GameObject;
			
			if(theAudioSourcePrefab == null){
				
				// Returns before caching, so a later call retries the load.
				Debug.LogError(" Error : theAudioSourc is Null !!!!!!! Name :" + inSoundName);
				return;
			}
			
			theAudioSource = theAudioSourcePrefab.GetComponent<AudioSource>();
			
			if(theAudioSource == null){
			
				Debug.LogError(" Error : theAudioSourcePrefab is Null !!!!!!! Name :" + inSoundName);
				return;
			}
			
			if(IsBMG){
			
				m_PoolBMGSource.OnCreatePrefabPool(theAudioSource);
				
			}else{
			
				m_PoolAudioSource.OnCreatePrefabPool(theAudioSource);
			}
			
			// Cached only after the pool exists, keeping map and pools in step.
			SoundMap.Add(inSoundName, theAudioSource);
		}
		
		if(IsBMG){
			
			m_PoolBMGSource.OnSpawn(theAudioSource);
		}else{
		
			m_PoolAudioSource.OnSpawn(theAudioSource, inPos, inPitchRange);
		}
	}
	
	public void OnClearAll(){
		
		SoundMap.Clear();
	}
	
	public void OnCloseBMG(){
		
		m_PoolBMGSource.Despawner();
	}
	
	public void OnCloseAudio(){
		
		m_PoolAudioSource.Despawner();
	}
}
