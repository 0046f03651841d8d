// Builders for the ugly monster, flock, card-game, space and storage tests: the objects the scripts look up, as the
// scenes and prefabs hold them, and the tables they read.
using System.Collections.Generic;
using Game;
using UnityEngine;

public static class Panels10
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

	// The tables the login's StaticDataManage reads before these scenes open (each loads once per process).
	public static void Tables()
	{
		ItemTableStaticData.InitStaticData((Resources.Load("Txt/ItemTable") as TextAsset).text);
		LoadSenceTableStaticData.InitStaticData((Resources.Load("Txt/LoadSenceTable") as TextAsset).text);
	}

	// The Space scene: its sprite with SpaceControl.
	public static void Space()
	{
		UISprite sprite = Obj("Space", Obj("UI Root")).AddComponent<UISprite>();
		sprite.gameObject.AddComponent<SpaceControl>().m_Sprite = sprite;
	}
}
