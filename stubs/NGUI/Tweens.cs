// Stand-in for the NGUI widget kit's tweens: each moves its value over simulated time and runs
// onFinished when a one-way tween ends.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	float mDirection = 1f;
	bool mStarted;
	float mStartTime;

	protected virtual void Update()
	{
		float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mStartTime = now + delay; }
		if (now < mStartTime) return;
		mFactor += (duration > 0f ? 1f / duration : 1000f) * delta * mDirection;
		if (style == Style.Loop && mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		else if (style == Style.PingPong && mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
		else if (style == Style.PingPong && mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }
	protected abstract void OnUpdate(float factor, bool isFinished);

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}
	public void PlayForward() { Play(true); }
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.style = Style.Once;
		comp.delay = 0f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;
	public float value
	{
		// Only a UIRect takes the alpha here, otherwise it stays on the tween; NGUI's TweenAlpha
		// also fades a sprite renderer or material.
		get { UIRect rect = GetComponent<UIRect>(); return rect != null ? rect.alpha : mValue; }
		set { mValue = value; UIRect rect = GetComponent<UIRect>(); if (rect != null) rect.alpha = value; }
	}
	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}

// The tweens that move a Vector3 of the transform between from and to.
public abstract class Vector3Tween : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public abstract Vector3 value { get; set; }
	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
	/// <summary>
	/// NGUI has no such shared base; its TweenScale, TweenPosition and TweenRotation each derive
	/// from UITweener directly.
	/// </summary>
	protected static T BeginTo<T>(GameObject go, float duration, Vector3 target) where T : Vector3Tween
	{
		T comp = Begin<T>(go, duration);
		comp.from = comp.value;
		comp.to = target;
		return comp;
	}
}

public class TweenScale : Vector3Tween
{
	public TweenScale() { from = Vector3.one; to = Vector3.one; }
	public override Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) { return BeginTo<TweenScale>(go, duration, scale); }
}

public class TweenPosition : Vector3Tween
{
	public override Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return BeginTo<TweenPosition>(go, duration, pos); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	Color mValue = Color.white;
	public Color value
	{
		// Only a UIWidget takes the color here; without one the value is kept on the tween alone,
		// where NGUI's TweenColor also drives a light, material or sprite renderer.
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		return comp;
	}
}

public class TweenRotation : Vector3Tween
{
	public override Vector3 value { get { return transform.localEulerAngles; } set { transform.localEulerAngles = value; } }
	public static TweenRotation Begin(GameObject go, float duration, Vector3 angles) { return BeginTo<TweenRotation>(go, duration, angles); }
}
