// Builders for the character, options, news, reward and tutorial tests: the church HUD objects their scripts look
// up, and the prefabs they instantiate, as the church scene and its prefabs hold them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ChurchPanels9b
{
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject();
		go.name = name;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static UILabel Label(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UILabel>();
	}

	// A button whose panel hands on its clicks through the UIEventListener it finds on it.
	public static GameObject Listened(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIEventListener>();
		return go;
	}

	// A button wired in the inspector.
	public static GameObject Button(string name, GameObject parent, EventDelegate.Callback handler)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(handler));
		return go;
	}

	public static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
	}

	// The active audio sources spawned under an object (the sounds that play).
	public static List<string> Playing(GameObject under, List<string> names = null)
	{
		names = names ?? new List<string>();
		for (int i = 0; i < under.transform.childCount; i++)
		{
			GameObject child = under.transform.GetChild(i).gameObject;
			if (child.activeSelf && child.GetComponent<AudioSource>() != null)
				names.Add(child.name);
			Playing(child, names);
		}
		return names;
	}

	// The church's HUD parts: the main camera (effect sounds follow it), "HttpScript" (the network, the music),
	// the message box, the anchors, "HeadIcon" (it pulses when an icon arrives) and "GetItemCount". As a scene load
	// does, it empties the sound cache; it registers the sounds and the panels' prefabs.
	public static GameObject Hud()
	{
		foreach (Type modes in new[] { typeof(SoundManage.UIMode), typeof(SoundManage.ObjMode), typeof(SoundManage.BMGMode) })
			foreach (string name in Enum.GetNames(modes))
			{
				string sound = name;
				if (sound != "Node")
					EngineHost.RegisterPrefab("Audio/" + sound, () => Obj(sound).AddComponent<AudioSource>().gameObject);
			}
		EngineHost.RegisterPrefab("Prefab/Option/UIOption", OptionPanel);
		SoundManageTools.s_SoundManageTools.OnClearAll();

		Obj("Main Camera").AddComponent<Camera>().transform.tag = "MainCamera";
		Obj("HttpScript").AddComponent<HttpRequestUtil>();
		HttpCache.Instance.init();
		GameObject root = Obj("UI Root");
		root.SetActive(false);
		UIMsgControl box = Obj("UIMsg", root).AddComponent<UIMsgControl>();
		box.m_MsgBox = Obj("MsgBox", box.gameObject);
		box.m_MsgLabel = Label("MsgLabel", box.m_MsgBox);
		box.m_BtnOK = Obj("BtnOK", box.m_MsgBox);
		box.m_BtnYes = Obj("BtnYes", box.m_MsgBox);
		box.m_BtnNo = Obj("BtnNo", box.m_MsgBox);
		Obj("AnchorCenter", root);
		Obj("AnchorBottomR", root);
		TweenScale pulse = Obj("HeadIcon", root).AddComponent<TweenScale>();
		pulse.enabled = false;
		Label("GetItemCount", root);
		root.SetActive(true);
		return root;
	}

	// What the HUD button "BtnOptions" opens (SceneChurch.postProcessButtonClick).
	public static OptionControl OpenOptions()
	{
		return NGUITools.AddChild(GameObject.Find("AnchorCenter"), Resources.Load("Prefab/Option/UIOption") as GameObject).GetComponent<OptionControl>();
	}

	// Prefab/Option/UIOption: the music and sound switches with their on/off backgrounds, reload, quit and close.
	static GameObject OptionPanel()
	{
		GameObject panel = Obj("UIOption");
		OptionControl option = panel.AddComponent<OptionControl>();
		option.m_MusicOpenButton = Listened("BtnMusicOpen", panel);
		option.m_MusicCloseButton = Listened("BtnMusicClose", panel);
		option.m_AudioOpenButton = Listened("BtnAudioOpen", panel);
		option.m_AudioCloseButton = Listened("BtnAudioClose", panel);
		option._musicOpenBG = Obj("MusicOpenBG", panel);
		option._musicClosedBG = Obj("MusicClosedBG", panel);
		option._AudioOpenBG = Obj("AudioOpenBG", panel);
		option._AudioClosedBG = Obj("AudioClosedBG", panel);
		Button("BtnReload", panel, option.OnReLoadLogin);
		Button("BtnQuit", panel, option.OnQuitGame);
		Button("BtnClose", panel, option.OnClose);
		return panel;
	}
}
