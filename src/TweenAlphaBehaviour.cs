/*
 * Fades an Image's alpha along an AnimationCurve over _duration seconds, deactivating the object
 * at the end of a fade-out. TweenPlay flips the curve when the requested direction differs from
 * the current one, so one authored curve serves both directions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TweenAlphaBehaviour : MonoBehaviour
{
    public Image _image;                                    // 페이드에 사용할 이미지 
    public float _duration = 0.5f;                          // 재생시간
    public AnimationCurve _curve;                           // 타임에 따른 value 변화율 

    public bool _fade_out;                                  // fade_in / fade_out

    private float _timer;

    [SerializeField]
    [Range(0f,1f)]
    private float _threshold;       

	// Use this for initialization
	void Start () {
	}

    public void TweenPlay(bool fadeout)
    {
        // The flip only happens on a direction change, so the serialized _fade_out must describe
        // the curve as authored.
        if(_fade_out != fadeout)
        {
            _fade_out = fadeout;
            _curve = flip_curve();
        }

        StartCoroutine(tween_play());
    }

    private IEnumerator tween_play()
    {
        while(_timer < _duration)
        {
            _timer += Time.deltaTime;
            // The curve is sampled by elapsed fraction, e.g. duration 0.5 and timer 0.25 samples
            // it at 0.5.
            _threshold = _curve.Evaluate(_timer / _duration);
            var alpha = _image.color;
            alpha.a = _threshold;
            _image.color = alpha;

            yield return null;
        }

        // Reset so the next play starts from the beginning.
        _timer = 0;

        if(_fade_out)
            this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 커브를 뒤집은 커브 생성 
    /// </summary>
    private AnimationCurve flip_curve()
    {
        // Mirrors the curve in time: each key time t becomes 1 - t and its tangents are negated,
        // e.g. a key at 0.2 moves to 0.8.
        AnimationCurve tmp_curve = new AnimationCurve();
        for (int i = 0; i < _curve.length; i++)
        {
            Keyframe key = _curve[i];
            key.time = 1.0f - key.time;
            key.inTangent = key.inTangent * -1;
            key.outTangent = key.outTangent * -1;
            tmp_curve.AddKey(key);
        }

        return tmp_curve;
    }

}
