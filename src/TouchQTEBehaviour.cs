/*
 * Counts clicks until _dest_touch and then reports completion to the QuickTimeEventManager
 * singleton. While shake is on, the object jitters around its starting position; enabling the
 * object resets the count and restarts shaking.
 */
using UnityEngine;

public class TouchQTEBehaviour : MonoBehaviour
{
    public int _dest_touch = 10;
    private int _shake_amout = 30;
    public bool shake = false;
    private int _touch_count = 0;
    private float _shake_offset;
    private Vector3 _cached_position;

    void Awake()
    {
        // Cached once so each frame's offset is applied to the original position rather than
        // piling up.
        _cached_position = this.transform.localPosition;
    }

    void OnEnable()
    {
        shake = true;
        _touch_count = 0;
    }

    public void on_click()
    {
        _touch_count += 1;
        // Uses >=, so every click after the target reaches it calls complete_touch_event again.
        if (_touch_count >= _dest_touch)
        {
            Singleton<QuickTimeEventManager>.Instance.complete_touch_event();
        }
    }

    void Update()
    {
        if (shake)
        {
            // factor sweeps 0 to 1 and back every 0.1 s; x moves up to 30 units right and y moves
            // by a random fraction of that.
            float factor = Mathf.PingPong(Time.time, 0.05f) / 0.05f;
            _shake_offset = (Mathf.Lerp(0, _shake_amout, factor));
            this.transform.localPosition = new Vector3(_cached_position.x + _shake_offset, _cached_position.y + _shake_offset * Random.value, _cached_position.z);
        }
    }

}
