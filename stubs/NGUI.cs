// Stand-in for the NGUI widgets that the scripts use: plain widgets that hold their values and
// draw nothing. NGUI itself is not rebuilt.
using System;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAtlas : UnityEngine.Object { }

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public void MakePixelPerfect() { }
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>Lays its children out cellWidth apart along x, in name order when sorted.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool sorted;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform[] children = transform.children.ToArray();
		if (sorted) children = children.OrderBy(t => t.name, StringComparer.Ordinal).ToArray();
		for (int i = 0; i < children.Length; i++)
			children[i].localPosition = new Vector3(i * cellWidth, 0f, 0f);
	}
}

/// <summary>sliderValue runs from 0 to 1; a new value sends OnSliderChange to the slider's object.</summary>
public class UISlider : MonoBehaviour
{
	float value;

	public float sliderValue
	{
		get { return value; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (clamped == this.value) return;
			this.value = clamped;
			gameObject.SendMessage("OnSliderChange", clamped);
		}
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
}

public static class NGUITools
{
	public static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
}
