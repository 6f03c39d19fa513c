// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType): the tweens the game starts, advanced by a hidden object every frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using V4 = System.Numerics.Vector4;

public enum LeanTweenType
{
	linear, easeInSine, easeOutSine, easeInOutSine, easeOutBack
}

/// <summary>
/// One running tween: it reads its start value on its first frame, moves towards the target with the
/// ease curve, writes the target exactly at the end and then calls the completion action.
/// </summary>
public class LTDescr
{
	internal GameObject m_target;
	internal float m_time, m_passed;
	internal bool m_started, m_paused, m_dead;
	internal LeanTweenType m_ease = LeanTweenType.linear;
	internal Func<V4> m_get;
	internal Action<V4> m_set;
	internal V4 m_from, m_to;
	internal Action m_onComplete;

	public LTDescr setEase(LeanTweenType easeType)
	{
		m_ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		m_onComplete = onComplete;
		return this;
	}

	internal static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			case LeanTweenType.easeInOutSine: return (float)(1 - Math.Cos(Math.PI * t)) / 2f;
			case LeanTweenType.easeOutBack:
				const float s = 1.70158f;
				float u = t - 1f;
				return 1f + (s + 1f) * u * u * u + s * u * u;
			default: return t;
		}
	}

	/// <summary>Advances by dt seconds; true when the tween has ended.</summary>
	internal bool Step(float dt)
	{
		if (!m_started)
		{
			m_started = true;
			if (m_get != null) m_from = m_get();
		}
		m_passed += dt;
		// The small margin keeps float sums of frame times from costing an extra frame.
		bool end = m_passed >= m_time - 1e-5f;
		if (m_set != null)
			m_set(end ? m_to : m_from + (m_to - m_from) * Ease(m_ease, m_passed / m_time));
		return end;
	}
}

/// <summary>
/// Static tween calls as the game makes them. The first call creates the hidden "~LeanTween" object
/// (kept across scene loads) whose Update advances every tween by Time.deltaTime.
/// </summary>
public class LeanTween : MonoBehaviour
{
	static LeanTween s_runner;
	static readonly List<LTDescr> s_tweens = new List<LTDescr>();

	void Update()
	{
		float dt = Time.deltaTime;
		foreach (LTDescr tween in s_tweens.ToArray())
		{
			if (tween.m_dead || tween.m_paused) continue;
			// A tween on a destroyed object just goes away, as in the engine.
			if (!ReferenceEquals(tween.m_target, null) && tween.m_target == null)
			{
				Remove(tween);
				continue;
			}
			if (tween.Step(dt))
			{
				Remove(tween);
				if (tween.m_onComplete != null) tween.m_onComplete();
			}
		}
	}

	static void Remove(LTDescr tween)
	{
		tween.m_dead = true;
		s_tweens.Remove(tween);
	}

	static LTDescr Add(GameObject target, float time, Func<V4> get, Action<V4> set, V4 to)
	{
		if (s_runner == null)
		{
			// A runner destroyed with its world takes its tweens with it.
			s_tweens.Clear();
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			s_runner = go.AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { m_target = target, m_time = time, m_get = get, m_set = set, m_to = to };
		s_tweens.Add(tween);
		return tween;
	}

	static LTDescr AddFloat(GameObject target, float time, Func<float> get, Action<float> set, float to)
	{
		return Add(target, time, () => new V4(get(), 0, 0, 0), v => set(v.X), new V4(to, 0, 0, 0));
	}

	static LTDescr AddVector(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		return Add(target, time, () => { Vector3 v = get(); return new V4(v.x, v.y, v.z, 0); },
			v => set(new Vector3(v.X, v.Y, v.Z)), new V4(to.x, to.y, to.z, 0));
	}

	static LTDescr AddColor(GameObject target, float time, Graphic g, Color to)
	{
		if (g == null) return Add(target, time, null, null, V4.Zero);
		return Add(target, time, () => { Color c = g.color; return new V4(c.r, c.g, c.b, c.a); },
			v => g.color = new Color(v.X, v.Y, v.Z, v.W), new V4(to.r, to.g, to.b, to.a));
	}

	static LTDescr AddAlpha(GameObject target, float time, Graphic g, float to)
	{
		if (g == null) return Add(target, time, null, null, V4.Zero);
		return AddFloat(target, time, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, to);
	}

	/// <summary>The Image (or other Graphic) that colour and alpha tweens on a RectTransform act on.</summary>
	static Graphic GraphicOf(RectTransform rt)
	{
		Graphic g = rt.GetComponent<Graphic>();
		return g != null ? g : rt.GetComponent<Image>();
	}

	/// <summary>Angle to start from so the turn takes the short way round.</summary>
	static float Near(float from, float to)
	{
		while (from - to > 180f) from -= 360f;
		while (to - from > 180f) from += 360f;
		return from;
	}

	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return AddVector(rectTrans.gameObject, time, () => rectTrans.anchoredPosition, v => rectTrans.anchoredPosition = v, to);
	}

	public static LTDescr moveX(RectTransform rectTrans, float to, float time)
	{
		return AddFloat(rectTrans.gameObject, time, () => rectTrans.anchoredPosition.x,
			x => { Vector2 p = rectTrans.anchoredPosition; p.x = x; rectTrans.anchoredPosition = p; }, to);
	}

	public static LTDescr moveY(RectTransform rectTrans, float to, float time)
	{
		return AddFloat(rectTrans.gameObject, time, () => rectTrans.anchoredPosition.y,
			y => { Vector2 p = rectTrans.anchoredPosition; p.y = y; rectTrans.anchoredPosition = p; }, to);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return AddFloat(gameObject, time, () => t.localPosition.y,
			y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, to);
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
	{
		return AddVector(rectTrans.gameObject, time, () => rectTrans.localScale, v => rectTrans.localScale = v, to);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return AddVector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return AddFloat(gameObject, time, () => t.localScale.x,
			x => { Vector3 s = t.localScale; s.x = x; t.localScale = s; }, to);
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return AddFloat(gameObject, time, () => t.localScale.y,
			y => { Vector3 s = t.localScale; s.y = y; t.localScale = s; }, to);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return AddFloat(gameObject, time, () => Near(t.localEulerAngles.z, to),
			z => { Vector3 e = t.localEulerAngles; e.z = z; t.localEulerAngles = e; }, to);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return AddVector(gameObject, time, () => { Vector3 e = t.localEulerAngles; return new Vector3(Near(e.x, to.x), Near(e.y, to.y), Near(e.z, to.z)); },
			v => t.localEulerAngles = v, to);
	}

	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		return AddAlpha(rectTrans.gameObject, time, GraphicOf(rectTrans), to);
	}

	public static LTDescr color(RectTransform rectTrans, Color to, float time)
	{
		return AddColor(rectTrans.gameObject, time, GraphicOf(rectTrans), to);
	}

	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
	{
		return AddAlpha(rectTransform.gameObject, time, rectTransform.GetComponent<Text>(), to);
	}

	public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
	{
		return AddColor(rectTransform.gameObject, time, rectTransform.GetComponent<Text>(), to);
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime, null, null, V4.Zero).setOnComplete(callback);
	}

	/// <summary>Stops the object's tweens where they are; their completion actions do not run.</summary>
	public static void cancel(GameObject gameObject)
	{
		cancel(gameObject, false);
	}

	/// <summary>As cancel, then runs each stopped tween's completion action when callOnComplete is set.</summary>
	public static void cancel(GameObject gameObject, bool callOnComplete)
	{
		foreach (LTDescr tween in s_tweens.ToArray())
			if (ReferenceEquals(tween.m_target, gameObject))
			{
				Remove(tween);
				if (callOnComplete && tween.m_onComplete != null) tween.m_onComplete();
			}
	}

	public static void pause(GameObject gameObject)
	{
		foreach (LTDescr tween in s_tweens)
			if (ReferenceEquals(tween.m_target, gameObject)) tween.m_paused = true;
	}

	public static void resume(GameObject gameObject)
	{
		foreach (LTDescr tween in s_tweens)
			if (ReferenceEquals(tween.m_target, gameObject)) tween.m_paused = false;
	}
}
