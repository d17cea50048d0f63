/*
 * Creates GameObjects, optionally under a parent and inactive, and attaches components with their
 * first values, so the level and prefab builders can lay out each object tree top-down. Label,
 * Sprite and Button build on Obj and Add, and Button stacks a sprite, a BoxCollider and the
 * requested script on one object. Dial adds a needle child to an RPMDial and sets its rotation
 * range.
 */
using UnityEngine;

/// <summary>Builds objects the way a scene file lays them out: parent first, then the scripts.</summary>
static class Make
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		// The parent is set before the object is deactivated, so an inactive object still hangs
		// under its parent.
		if (parent != null) o.transform.parent = parent.transform;
		if (!active) o.SetActive(false);
		return o;
	}

	public static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A sprite with a collider, which NGUI sends its taps to.</summary>
	public static T Button<T>(string name, GameObject parent) where T : Component, new()
	{
		// The sprite takes the object's own name: a button named "Right Arrow" shows sprite "Right
		// Arrow" unless a caller changes it.
		GameObject button = Sprite(name, parent, name).gameObject;
		button.AddComponent<BoxCollider>();
		return button.AddComponent<T>();
	}

	public static Transform Point(string name, GameObject parent, float x, float y, float z)
	{
		Transform point = Obj(name, parent).transform;
		point.localPosition = new Vector3(x, y, z);
		return point;
	}

	public static RPMDial Dial(string name, GameObject parent)
	{
		RPMDial dial = Add<RPMDial>(name, parent);
		dial.dialTransform = Obj(name + " Needle", dial.gameObject).transform;
		// The needle turns from +120 to -120 degrees about z, a 240-degree sweep.
		dial.localLowRotation = new Vector3(0f, 0f, 120f);
		dial.localHighRotation = new Vector3(0f, 0f, -120f);
		return dial;
	}

	public static AudioClip[] Clips(params string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		// Clips keep the argument order, so index i is the i-th name.
		for (int i = 0; i < names.Length; i++) clips[i] = new AudioClip(names[i]);
		return clips;
	}
}
