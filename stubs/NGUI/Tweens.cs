// Stand-in for NGUI's tweens (not NGUI): UITweener and the position, rotation, scale and alpha tweens
// the game uses. Linear, no delay; the factor runs 0..1 over duration in real frame time by default.
using System;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	// What NGUI's inspector onFinished holds; called after a Once run ends (the tween is off by then).
	public Action onFinished;

	private float _Factor;
	private float _Sign = 1f;

	public Direction direction { get { return _Sign < 0f ? Direction.Reverse : Direction.Forward; } }
	public float tweenFactor { get { return _Factor; } set { _Factor = Mathf.Clamp01(value); } }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		_Sign = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction, with that value applied.
	public void ResetToBeginning()
	{
		_Factor = _Sign < 0f ? 1f : 0f;
		OnUpdate(_Factor);
	}

	private void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		_Factor += duration > 0f ? _Sign * delta / duration : _Sign * 2f;
		if (style == Style.Loop)
		{
			_Factor -= (float)Math.Floor(_Factor);
		}
		else if (style == Style.PingPong && (_Factor > 1f || _Factor < 0f))
		{
			_Factor = _Factor > 1f ? 2f - _Factor : -_Factor;
			_Sign = -_Sign;
		}
		if (style == Style.Once && (duration <= 0f || _Factor > 1f || _Factor < 0f))
		{
			_Factor = Mathf.Clamp01(_Factor);
			OnUpdate(_Factor);
			enabled = false;
			if (onFinished != null) onFinished();
			return;
		}
		OnUpdate(_Factor);
	}

	// Applies the value at factor f.
	protected abstract void OnUpdate(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.LerpUnclamped(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, f)); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.LerpUnclamped(from, to, f); }
}

// Fades the UIWidget, else the UIPanel, on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = a;
		else if (GetComponent<UIPanel>() != null) GetComponent<UIPanel>().alpha = a;
	}
}
