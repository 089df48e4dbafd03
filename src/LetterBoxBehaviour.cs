/*
 * Drives the cinematic letterbox bars. On start it fades both bars from transparent to black over
 * one second and sets the localized skip label. On request it shows the localized name, time and
 * location of an ending. A Cancel input skips the current cinematic take only while the skip
 * button is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LetterBoxBehaviour : MonoBehaviour
{
    public Image _top_image;
    public Image _bottom_image;

    public Button _skip_button;



    public GameObject _ending_info;
    public Text _ending_name;
    public Text _ending_time;
    public Text _ending_location;
    
    public Text _skip_text;

    void Start ()
    {
        StartCoroutine("CoroutineFadeOut");

        string _skip_download_text = Global.stringManager.GetString("UI_CINEMA_BUTTON_SKIP");
        _skip_text.text = _skip_download_text;
    }
    void OnDisable()
    {
        _ending_info.SetActive(false);
    }
    IEnumerator CoroutineFadeOut()
    {
        Color _color = Color.black;
        float _time = 0;

        while (_time < 1.0f)
        {
            _time += Time.deltaTime;
            // Alpha rises linearly with frame time, for example 0.5 after half a second.
            _color.a = _time / 1.0f;
            _top_image.color = _color;
            _bottom_image.color = _color;

            yield return null;
        }

        // The last frame can push alpha past one, so both bars are set to solid black once the
        // loop ends.
        _top_image.color = Color.black;
        _bottom_image.color = Color.black;

        this.SetVisibleSkipButton(true);
        yield break;
    }

    public void SetVisibleSkipButton(bool state)
    {
        _skip_button.gameObject.SetActive(state);
    }

    public void show_ending_info(string ending)
    {
        _ending_info.gameObject.SetActive(true);
        _ending_time.gameObject.SetActive(true);
        _ending_name.gameObject.SetActive(true);
        _ending_location.gameObject.SetActive(true);

        // Keys are built by suffix: ending "A" reads NOTICE_ENDING_NAME_A, NOTICE_ENDING_TIME_A
        // and NOTICE_ENDING_LOCATION_A.
        _ending_name.text = Global.stringManager.GetString("NOTICE_ENDING_NAME_" + ending);
        _ending_time.text = Global.stringManager.GetString("NOTICE_ENDING_TIME_" + ending);
        _ending_location.text = Global.stringManager.GetString("NOTICE_ENDING_LOCATION_" + ending);
    }

    void OnInputEvent(InputEventMessage msg)
    {
        switch (msg.type)
        {
            // Similar to IsKeyDown(KeyCode.Escape).
            case InputEventType.Cancel:
                if (GameManager.instance.UI.letterbox._skip_button.gameObject.activeSelf)
                {
                    GameManager.instance.SkipCurrentCinemaTake();
                    msg.proceed = true;
                }
                break;
        }
    }
    
}
