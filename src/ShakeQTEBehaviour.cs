/*
 * Bobs the object up and down while shake is true. From each enable, it counts frames in which
 * device acceleration's squared magnitude exceeds 10, and once the count passes 10 it reports the
 * shake event to QuickTimeEventManager and stops counting.
 */
using UnityEngine;
using System.Collections;

public class ShakeQTEBehaviour : MonoBehaviour
{
    int _shake_amout = 15;
    int _shake_count;
    float _shake_offset;
    Vector3 _cached_position;
    public bool shake;
    bool _is_success;

    void Awake()
    {
        // Base position that the bob is offset from.
        _cached_position = transform.localPosition;
    }

    void OnEnable()
    {
        shake = true;
        _is_success = false;
        _shake_count = 0;
        StartCoroutine("check_shake_count");
    }

    private void Update()
    {
        if (shake) {
            // PingPong over 0.05 s, divided by 0.05, gives 0..1 in a 0.1 s cycle, so the y offset
            // swings between 0 and _shake_amout (15).
            float time = Mathf.PingPong(Time.time, 0.05f) / 0.05f;
            _shake_offset = Mathf.Lerp(0.0f, _shake_amout, time);
            transform.localPosition = new Vector3(_cached_position.x, _cached_position.y + _shake_offset, _cached_position.z);
        }
    }

    IEnumerator check_shake_count()
    {
        do
        {
            yield return null;
            if (_is_success)
                break;

            if (Input.acceleration.sqrMagnitude > 10)
            {
                _shake_count++;
                if (_shake_count > 10)
                {
                    _is_success = true;
                    Singleton<QuickTimeEventManager>.Instance.complete_shake_event();
                }
            }
        } while (!_is_success);
    }
}
