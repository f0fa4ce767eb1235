// The example player's scene-building helpers: objects, prefabs, the kept managers, and the filling of
// still-empty reference fields with children named after them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Kit
{
	/// <summary>A new scene object, optionally under a parent and inactive.</summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A new object carrying script T.</summary>
	public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static GameObject At(this GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); return go; }

	public static GameObject Tagged(this GameObject go, string tag) { go.tag = tag; return go; }

	/// <summary>A prefab: outside the scene, never woken; its clones wake. Carries a sprite, its renderer and the given scripts.</summary>
	public static GameObject Prefab(string name, string tag = null, params Type[] scripts)
	{
		var go = Engine.Prefab(name);
		if (tag != null) go.tag = tag;
		go.AddComponent<tk2dSprite>();
		go.AddComponent<Renderer>();
		foreach (var s in scripts) go.AddComponent(s);
		return go;
	}

	/// <summary>A prefab with a box collider (a trigger when asked).</summary>
	public static GameObject Body(this GameObject go, float w = 1f, float h = 1f, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return go;
	}

	public static GameObject[] Prefabs(int count, Func<int, GameObject> make)
	{
		return Enumerable.Range(1, count).Select(make).ToArray();
	}

	/// <summary>The managers every scene starts with; their own singleton code drops the copies.</summary>
	public static void KeptManagers()
	{
		Make<StatController>("StatController");
		Make<CsvLoader>("CsvLoader");
		Make<HeroInfoManager>("HeroInfoManager");
		Make<CoinManager>("CoinManager");
		var sound = Obj("SoundManager");
		sound.Add<AudioSource>();
		var manager = sound.Add<SoundManager>();
		manager.mainBgmClip = new[] { Clip("mainTheme1"), Clip("mainTheme2") };
		Make<MissionManager>("MissionManager");
		Make<StageInfoManager>("StageInfoManager");
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Gives every still-empty reference field of the scene's scripts (and prefabs) a new child named after
	/// the field: GameObject fields get an inactive child, widget fields an active child with that widget,
	/// and clip fields a clip of that name.
	/// </summary>
	public static void FillEmpty()
	{
		foreach (var go in Engine.AllObjects.ToList())
			foreach (var c in go.GetComponents<MonoBehaviour>())
			{
				if (c.GetType().Assembly != typeof(NavigationManager).Assembly) continue;
				for (var type = c.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
					foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						var value = f.GetValue(c) as UnityEngine.Object;
						if (value) continue;
						if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, go, false));
						else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
						else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Transform) && f.FieldType.Assembly == typeof(GameObject).Assembly)
							f.SetValue(c, Obj(f.Name, go).AddComponent(f.FieldType));
					}
			}
	}
}
