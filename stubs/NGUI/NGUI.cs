// Stand-in for NGUI (not NGUI): the widgets, panel, scroll view, grid and spring that the game's scripts
// use. Nothing is drawn; each keeps the state the game reads and moves transforms as NGUI does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }

	// NGUI's pivot offset: x 0 left .. 1 right, y 0 bottom .. 1 top.
	public static Vector2 GetPivotOffset(Pivot p)
	{
		int i = (int)p;
		return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
	}
}

public class UILabel : UIWidget
{
	private string _Text = string.Empty;
	public string text { get { return _Text; } set { _Text = value ?? string.Empty; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	private float _Fill = 1f;
	public float fillAmount { get { return _Fill; } set { _Fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;
}

// The normal sprite is shown at once on a UISprite of the same object (NGUI's default tween target).
public class UIButton : MonoBehaviour
{
	private string _Normal;
	public string normalSprite
	{
		get { return _Normal; }
		set
		{
			_Normal = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	// What NGUI's inspector onChange holds; called when the value changes.
	public Action onChange;
	private float _Value = 1f;

	public float value
	{
		get { return _Value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == _Value) return;
			_Value = v;
			if (onChange != null) onChange();
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	private string _Value = string.Empty;
	public string value { get { return _Value; } set { _Value = value ?? string.Empty; } }
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	// Centre x, centre y, width, height.
	public Vector4 baseClipRegion;
	public float alpha = 1f;

	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z == 0f && baseClipRegion.w == 0f) return new Vector2(Screen.width, Screen.height);
		return new Vector2(baseClipRegion.z, baseClipRegion.w);
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;

	// Moves the panel; the clip offset moves back so the clip region stays on screen.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	// Lays the active children out in sibling order, line after line, then shifts the block by the pivot.
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));

		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;

		Vector2 po = UIWidget.GetPivotOffset(pivot);
		int across = arrangement == Arrangement.Horizontal ? maxX : maxY;
		int down = arrangement == Arrangement.Horizontal ? maxY : maxX;
		float fx = Mathf.Lerp(0f, across * cellWidth, po.x);
		float fy = Mathf.Lerp(-down * cellHeight, 0f, po.y);
		foreach (Transform t in list) t.localPosition = t.localPosition - new Vector3(fx, fy, 0f);
	}
}

// While enabled, springs the panel on the same object toward target in real frame time; the clip
// offset moves the other way. Once there (squared distance under 0.01, as NGUI) it turns itself off.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	private void Update()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, SpringLerp(strength, Time.unscaledDeltaTime));
		if ((after - target).magnitude * (after - target).magnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
	}

	// NGUI's spring: a 1 ms step of strength/1000 repeated for each millisecond of the frame.
	public static float SpringLerp(float strength, float deltaTime)
	{
		int ms = (int)Math.Round(Math.Min(deltaTime, 1f) * 1000f);
		return 1f - (float)Math.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
	}
}
