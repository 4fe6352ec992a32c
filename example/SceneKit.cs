// Helpers that build scene objects with the plain Unity API, as the editor would have placed them.
using UnityEngine;

internal static class SceneKit
{
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, bool trigger = false, int layer = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.layer = layer;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1f);
		box.isTrigger = trigger;
		return go;
	}

	public static AudioClip Clip(string name, float length)
	{
		return new AudioClip(name, length);
	}

	public static Texture2D Tex(string name, int width = 256, int height = 256)
	{
		Texture2D tex = new Texture2D(width, height);
		tex.name = name;
		return tex;
	}

	public static UILabel Label(string name, GameObject parent, string text, string key = null)
	{
		GameObject go = Obj(name, parent);
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		if (key != null)
			go.AddComponent<UILocalize>().key = key;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
	{
		UISprite sprite = Obj(name, parent, x, y).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	// Sets a serialized field by name, as a scene file does, for scripts the example cannot name.
	public static void Set(Component c, string field, object value)
	{
		c.GetType().GetField(field).SetValue(c, value);
	}

	// An NGUI button: a sprite with a collider for the camera's touch, and its script.
	public static T Button<T>(string name, GameObject parent, string spriteName = null, float x = 0, float y = 0) where T : Component
	{
		GameObject go = Box(name, parent, x, y, 100f, 100f);
		if (spriteName != null)
			go.AddComponent<UISprite>().spriteName = spriteName;
		return go.AddComponent<T>();
	}
}
