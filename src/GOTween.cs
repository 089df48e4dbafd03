/*
 * A small iTween-style tweener for the cinema timeline and the UI. Each tween is a GOTween
 * component added to its target: it waits "delay" seconds, then over "time" seconds eases the
 * target's scale, position or rotation to the given value and sends "oncomplete" to the target,
 * or (SendMessage) sends "methodname" with "parameter" once the delay is over. Arguments come as
 * a Hashtable of name/value pairs (Hash). Stop ends every running tween where it stands, without
 * its oncomplete. Ease maps a linear progress 0..1 to the eased progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GOTween : MonoBehaviour
{
	/// <summary>
	/// iTween's eases in iTween's order (linear = 21), then custom: a key's own curve.
	/// </summary>
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch,
		custom,
	}

	enum Kind { Send, Scale, Move, Rotate }

	static readonly List<GOTween> tweens = new List<GOTween>();

	Kind kind;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Utils.WDLogger.LogError("GOTween.Hash: odd number of arguments");
			return hash;
		}
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// After "delay", sends "methodname" to target, with "parameter" when given.
	/// </summary>
	public static void SendMessage(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Send, args);
	}

	/// <summary>
	/// "scale" (Vector3, local scale), "time", "delay", "easetype", "oncomplete".
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	/// <summary>
	/// "position" (Vector3, world, or local with "islocal" true), "time", "delay", "easetype",
	/// "easecurve" (AnimationCurve, for custom), "oncomplete".
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	/// <summary>
	/// "rotation" (Quaternion or Euler Vector3, world, or local with "islocal" true), otherwise as MoveTo.
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	/// <summary>
	/// Stops every running or waiting tween; none of them sends its message or oncomplete.
	/// </summary>
	public static void Stop()
	{
		foreach (GOTween tween in tweens.ToArray())
		{
			if (tween != null)
			{
				tween.StopAllCoroutines();
				Destroy(tween);
			}
		}
		tweens.Clear();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			Utils.WDLogger.LogWarning("GOTween: no target for " + kind);
			return;
		}
		GOTween tween = target.AddComponent<GOTween>();
		tween.kind = kind;
		tween.args = args;
		tweens.Add(tween);
		tween.StartCoroutine(tween.Run());
	}

	float GetFloat(string name)
	{
		return args.ContainsKey(name) ? System.Convert.ToSingle(args[name]) : 0f;
	}

	bool GetBool(string name)
	{
		return args.ContainsKey(name) && (bool)args[name];
	}

	IEnumerator Run()
	{
		float delay = GetFloat("delay");
		if (delay > 0f)
			yield return new WaitForSeconds(delay);

		if (kind == Kind.Send)
		{
			string method = (string)args["methodname"];
			if (args.ContainsKey("parameter"))
				gameObject.SendMessage(method, args["parameter"], SendMessageOptions.DontRequireReceiver);
			else
				gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
			Finish();
			yield break;
		}

		float time = GetFloat("time");
		EaseType ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		AnimationCurve curve = args["easecurve"] as AnimationCurve;
		bool local = GetBool("islocal");
		Transform t = transform;
		Vector3 fromVector = kind == Kind.Scale ? t.localScale : (local ? t.localPosition : t.position);
		Quaternion fromRotation = local ? t.localRotation : t.rotation;
		Vector3 toVector = Vector3.zero;
		Quaternion toRotation = Quaternion.identity;
		if (kind == Kind.Scale)
			toVector = (Vector3)args["scale"];
		else if (kind == Kind.Move)
			toVector = (Vector3)args["position"];
		else
			toRotation = args["rotation"] is Quaternion ? (Quaternion)args["rotation"] : Quaternion.Euler((Vector3)args["rotation"]);

		float elapsed = 0f;
		while (true)
		{
			float linear = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
			float eased = ease == EaseType.custom && curve != null ? curve.Evaluate(linear) : Ease(ease, linear);
			if (kind == Kind.Rotate)
			{
				Quaternion q = Quaternion.SlerpUnclamped(fromRotation, toRotation, eased);
				if (local)
					t.localRotation = q;
				else
					t.rotation = q;
			}
			else
			{
				Vector3 v = Vector3.LerpUnclamped(fromVector, toVector, eased);
				if (kind == Kind.Scale)
					t.localScale = v;
				else if (local)
					t.localPosition = v;
				else
					t.position = v;
			}
			if (linear >= 1f)
				break;
			yield return null;
			elapsed += Time.deltaTime;
		}

		Finish();
		if (args.ContainsKey("oncomplete"))
			gameObject.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
	}

	void Finish()
	{
		tweens.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		tweens.Remove(this);
	}

	/// <summary>
	/// The eased progress for the linear progress t (0..1): each ease starts at 0 and ends at 1,
	/// except punch, which shakes and comes back to 0. Back, elastic and spring overshoot.
	/// </summary>
	public static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return Out(InQuad, t);
			case EaseType.easeInOutQuad: return InOut(InQuad, t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return Out(InCubic, t);
			case EaseType.easeInOutCubic: return InOut(InCubic, t);
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: return Out(InQuart, t);
			case EaseType.easeInOutQuart: return InOut(InQuart, t);
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeOutQuint: return Out(InQuint, t);
			case EaseType.easeInOutQuint: return InOut(InQuint, t);
			case EaseType.easeInSine: return InSine(t);
			case EaseType.easeOutSine: return Out(InSine, t);
			case EaseType.easeInOutSine: return InOut(InSine, t);
			case EaseType.easeInExpo: return InExpo(t);
			case EaseType.easeOutExpo: return Out(InExpo, t);
			case EaseType.easeInOutExpo: return InOut(InExpo, t);
			case EaseType.easeInCirc: return InCirc(t);
			case EaseType.easeOutCirc: return Out(InCirc, t);
			case EaseType.easeInOutCirc: return InOut(InCirc, t);
			case EaseType.spring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
			case EaseType.easeInBounce: return In(OutBounce, t);
			case EaseType.easeOutBounce: return OutBounce(t);
			case EaseType.easeInOutBounce: return InOut(In(OutBounce), t);
			case EaseType.easeInBack: return InBack(t);
			case EaseType.easeOutBack: return Out(InBack, t);
			case EaseType.easeInOutBack: return InOut(InBack, t);
			case EaseType.easeInElastic: return InElastic(t);
			case EaseType.easeOutElastic: return Out(InElastic, t);
			case EaseType.easeInOutElastic: return InOut(InElastic, t);
			case EaseType.punch:
				return t <= 0f || t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
			default: return t;
		}
	}

	static float InQuad(float t) { return t * t; }
	static float InCubic(float t) { return t * t * t; }
	static float InQuart(float t) { return t * t * t * t; }
	static float InQuint(float t) { return t * t * t * t * t; }
	static float InSine(float t) { return 1f - Mathf.Cos(t * Mathf.PI / 2f); }
	static float InExpo(float t) { return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f)); }
	static float InCirc(float t) { return 1f - Mathf.Sqrt(1f - t * t); }
	static float InBack(float t) { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }

	static float InElastic(float t)
	{
		if (t <= 0f || t >= 1f)
			return t <= 0f ? 0f : 1f;
		const float p = 0.3f;
		return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1f - p / 4f) * (2f * Mathf.PI) / p);
	}

	static float OutBounce(float t)
	{
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	// The mirror of an ease-in is its ease-out and back; the in-out runs the ease-in on the first
	// half and its mirror on the second.
	static float Out(System.Func<float, float> easeIn, float t) { return 1f - easeIn(1f - t); }
	static float In(System.Func<float, float> easeOut, float t) { return 1f - easeOut(1f - t); }
	static System.Func<float, float> In(System.Func<float, float> easeOut) { return t => In(easeOut, t); }

	static float InOut(System.Func<float, float> easeIn, float t)
	{
		return t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
	}
}
