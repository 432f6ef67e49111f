using UnityEngine;

/// <summary>
/// Starts the NGUI tweens the screens use and returns them, so a caller can hang an animationEnd
/// callback on onFinished through setEventDelegate.
/// </summary>
public class TweenScript : ClassSingleton<TweenScript> {

	private T begin<T>(GameObject go, float delay, float duration) where T : UITweener {
		T tween = UITweener.Begin<T>(go, duration);
		tween.delay = delay;
		return tween;
	}

	private T play<T>(T tween) where T : UITweener {
		tween.ResetToBeginning();
		tween.PlayForward();
		return tween;
	}

	private TweenScale setTweenScale(GameObject go, float delay, float duration, Vector3 from, Vector3 to) {
		TweenScale tween = begin<TweenScale>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween);
	}

	public TweenAlpha setTweenAlpha(GameObject go, float delay, float duration, float from, float to) {
		TweenAlpha tween = begin<TweenAlpha>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween);
	}

	public TweenPosition setTweenPosition(GameObject go, float delay, float duration, Vector3 from, Vector3 to) {
		TweenPosition tween = begin<TweenPosition>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween);
	}

	public TweenScale setTweenScaleUp(GameObject go, float delay, float duration) {
		return setTweenScale(go, delay, duration, Vector3.zero, Vector3.one);
	}

	public TweenScale setTweenScaleUp2(GameObject go, float delay, float duration, Vector3 from, Vector3 to) {
		return setTweenScale(go, delay, duration, from, to);
	}

	public TweenScale setTweenScaleDown(GameObject go, float delay, float duration) {
		return setTweenScale(go, delay, duration, Vector3.one, Vector3.zero);
	}

	// Swells to 1.1 and back for as long as the object is shown.
	public TweenScale setTweenScalePingPong(GameObject go, float delay, float duration) {
		TweenScale tween = setTweenScale(go, delay, duration, Vector3.one, new Vector3(1.1f, 1.1f, 1.1f));
		tween.style = UITweener.Style.PingPong;
		return tween;
	}

	// One full turn.
	public TweenRotation setTweenRotation(GameObject go, float delay, float duration) {
		TweenRotation tween = begin<TweenRotation>(go, delay, duration);
		tween.from = Vector3.zero;
		tween.to = new Vector3(0, 0, 360);
		return play(tween);
	}

	/// <summary>
	/// Calls target's method with go as its one argument, which is how animationEnd(GameObject)
	/// tells its callers apart.
	/// </summary>
	public EventDelegate setEventDelegate(GameObject go, MonoBehaviour target, string method) {
		EventDelegate eventDelegate = new EventDelegate(target, method);
		eventDelegate.parameters[0].obj = go;
		return eventDelegate;
	}
}
