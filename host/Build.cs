// The host's building blocks: plain objects, UI widgets and prefab assets, made as the Unity editor made them for
// the scenes, plus the windows that several scenes share. Art is blank placeholders named after its use.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	public static GameObject NewObject(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static RectTransform NewUi(string name, Transform parent = null)
	{
		return (RectTransform)NewObject(name, parent, typeof(RectTransform)).transform;
	}

	public static Text NewText(string name, Transform parent, string text = "")
	{
		Text t = NewUi(name, parent).gameObject.AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image NewImage(string name, Transform parent)
	{
		Image image = NewUi(name, parent).gameObject.AddComponent<Image>();
		image.sprite = NewSprite(name);
		return image;
	}

	// A button with its Image; a label child "Text" when one is given.
	public static Button NewButton(string name, Transform parent, string label = null)
	{
		RectTransform rt = NewUi(name, parent);
		rt.gameObject.AddComponent<Image>();
		Button b = rt.gameObject.AddComponent<Button>();
		if (label != null) NewText("Text", rt, label);
		return b;
	}

	public static Slider NewSlider(string name, Transform parent)
	{
		return NewUi(name, parent).gameObject.AddComponent<Slider>();
	}

	// A prefab asset: never part of a scene until it is instantiated.
	public static RectTransform NewPrefab(string name)
	{
		return (RectTransform)Engine.NewPrefab(name, typeof(RectTransform)).transform;
	}

	public static Sprite NewSprite(string name)
	{
		return new Sprite { name = name };
	}

	public static Sprite[] NewSprites(string prefix, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = NewSprite(prefix + i);
		return sprites;
	}

	// Fills every inspector field (public, or [SerializeField]) of c that the builder left empty with a blank
	// placeholder named after the field: objects and widgets become children of parent, art becomes a blank sprite.
	// Arrays and prefabs are the builder's own job: they need the lengths and contents that the code indexes.
	public static void FillBlanks(Component c, Transform parent)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
			if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
			Type t = f.FieldType;
			object v = null;
			if (t == typeof(GameObject)) v = NewObject(f.Name, parent, typeof(RectTransform));
			else if (t == typeof(RectTransform) || t == typeof(Transform)) v = NewUi(f.Name, parent);
			else if (t == typeof(Text)) v = NewText(f.Name, parent);
			else if (t == typeof(Image)) v = NewImage(f.Name, parent);
			else if (t == typeof(Button)) v = NewButton(f.Name, parent);
			else if (t == typeof(Slider)) v = NewSlider(f.Name, parent);
			else if (t == typeof(Animator)) v = NewUi(f.Name, parent).gameObject.AddComponent<Animator>();
			else if (t == typeof(Sprite)) v = NewSprite(f.Name);
			else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
			if (v != null) f.SetValue(c, v);
		}
	}

	// Sets a private inspector field ([SerializeField]) of c, as the scene did.
	public static void SetField(Component c, string field, object value)
	{
		c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
	}

	// The message window: Text "CommonMesText" and one close button.
	public static RectTransform CommonWindow;
	// The stamina-out window; its buttons in order: rewarded video, items, item shop, close.
	public static RectTransform StaminaOutWindow;

	public static void MakeSharedPrefabs()
	{
		if (CommonWindow != null) return;
		CommonWindow = NewPrefab("CommonWindow");
		NewText("CommonMesText", CommonWindow);
		NewButton("CommonWindowButton", CommonWindow, "OK");
		StaminaOutWindow = NewPrefab("StaminaOutWindow");
		NewText("StaminaOutText", StaminaOutWindow, "スタミナがありません");
		NewButton("StaminaOutVideoButton", StaminaOutWindow, "動画を見る");
		NewButton("StaminaOutItemButton", StaminaOutWindow, "アイテム");
		NewButton("StaminaOutShopButton", StaminaOutWindow, "ショップ");
		NewButton("StaminaOutCloseButton", StaminaOutWindow, "閉じる");
	}
}
