/*
 * The base of every timeline key: the frame it sits on and the ease that leads from it to the next
 * key of its track. A custom ease is kept as a flat list of floats, four per curve key (time,
 * value, in tangent, out tangent), so that Unity's serializer can store it. Derived keys add their
 * values and override create_clone; destroy removes the key object.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GOKey : ScriptableObject
{
	public int _frame;
	public GOTween.EaseType _ease_type = GOTween.EaseType.linear;
	public List<float> _custom_ease = new List<float>();

	public GOKey() { }

	// returns true if the key changed
	public bool set_ease_type(GOTween.EaseType ease_type)
	{
		if (_ease_type != ease_type)
		{
			_ease_type = ease_type;
			return true;
		}
		return false;
	}

	public bool has_custom_ease()
	{
		return _ease_type == GOTween.EaseType.custom;
	}

	public void set_custom_ease(AnimationCurve curve)
	{
		_custom_ease = new List<float>();
		foreach (Keyframe k in curve.keys)
		{
			_custom_ease.Add(k.time);
			_custom_ease.Add(k.value);
			_custom_ease.Add(k.inTangent);
			_custom_ease.Add(k.outTangent);
		}
	}

	/// <summary>
	/// Rebuilds the curve from _custom_ease; a trailing group of fewer than four floats is ignored.
	/// </summary>
	public AnimationCurve get_custom_ease_curve()
	{
		AnimationCurve curve = new AnimationCurve();
		for (int i = 0; i + 3 < _custom_ease.Count; i += 4)
		{
			curve.AddKey(new Keyframe(_custom_ease[i], _custom_ease[i + 1], _custom_ease[i + 2], _custom_ease[i + 3]));
		}
		return curve;
	}

	/// <summary>
	/// The progress (0 at this key, 1 at the next) that the ease gives for the linear progress t.
	/// </summary>
	public float get_eased(float t)
	{
		if (has_custom_ease())
			return get_custom_ease_curve().Evaluate(t);
		return GOTween.Ease(_ease_type, t);
	}

	public virtual void destroy()
	{
		ScriptableObject.DestroyImmediate(this);
	}

	/// <summary>
	/// Copies the frame and the ease; derived keys override this to copy their own values too.
	/// </summary>
	public virtual GOKey create_clone()
	{
		GOKey key = ScriptableObject.CreateInstance<GOKey>();
		key._frame = _frame;
		key._ease_type = _ease_type;
		key._custom_ease = new List<float>(_custom_ease);
		return key;
	}
}
