/*
 * Runs a button-mashing quick-time event. Each left or right press adds points, a timer drains
 * points once a second, and each frame the score is checked against the completion point and the
 * time limit and reported to QteManager. Colours show the zone: red at or below the danger point,
 * green at or above the safe point, and white in between.
 */
using UnityEngine;
using UnityEngine.UI;
public class QteButtonClickBehaviour : MonoBehaviour
{
    public Image _left_button = null;
    public Image _right_button = null;
    public RectTransform _left_effect = null;
    public RectTransform _right_effect = null;
    public Image _left_bg = null;
    public Image _right_bg = null;

    private float _timer = 0.0f;
    private float _decrease_timer = 0.0f;
    public float _duration = 5.0f;

    //qte status
    public int _current_point = 50;
    public int _complete_point = 100;
    public int _decrease_point = -10;
    public int _increase_point = 15;
    public int _danger_point = 20;
    public int _safty_point = 70;
    // Use this for initialization
    void Start()
    {
        reset();
    }

    public void reset()
    {
        // Restores the starting score of 50 and the total timer, but leaves the drain timer where
        // it was.
        _current_point = 50;
        _timer = 0.0f;
    }

    void draw_qte_status()
    {
        if (_current_point <= _danger_point)
        {
            _left_button.color = Color.red;
            _right_button.color = Color.red;
            _left_bg.color = Color.red;
            _right_bg.color = Color.red;

            //fail
            if (_current_point <= 0.0f)
            {
                // A score at or below zero reports failure, on top of the red danger colours.
                QteManager.Instance.complete_qte(false, QteManager.qte_swipe.swipe_none);
            }
        }
        else if (_current_point >= _safty_point)
        {
            _left_button.color = Color.green;
            _right_button.color = Color.green;
            _left_bg.color = Color.green;
            _right_bg.color = Color.green;
        }
        else
        {
            _left_button.color = Color.white;
            _right_button.color = Color.white;
            _left_bg.color = Color.white;
            _right_bg.color = Color.white;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // While the game is paused (time scale zero) the event neither drains nor times out.
        if (Time.timeScale <= 0.0f)
            return;

        //check standard point
        _timer += Time.deltaTime;
        _decrease_timer += Time.deltaTime;
        // Time.deltaTime is already scaled, so scaling the threshold too keeps the drain at once
        // per real second. At timeScale 0.5, half a scaled second passes each real second.
        if (_decrease_timer >= 1.0f * Time.timeScale)
        {
            _decrease_timer = 0.0f;
            // With the defaults, 50 drops by 10 each second, so with no presses it reaches the
            // danger point of 20 after 3 seconds and zero after 5.
            _current_point += _decrease_point;
        }


        //adjust
        if (_timer <= _duration * Time.timeScale)
        {
            //success
            if (_current_point >= _complete_point)
            {
                
                // From 50, four presses make 110, past the completion point of 100, if no drain
                // has happened yet.
                QteManager.Instance.complete_qte(true, QteManager.qte_swipe.swipe_none);
            }
        }
        else
        {
            //fail
            QteManager.Instance.complete_qte(false, QteManager.qte_swipe.swipe_none);
        }

        // Colours are drawn after scoring, so this frame's presses and drain already show.
        draw_qte_status();
    }

    /// <summary>
    /// Both buttons add the same amount, so the score does not depend on which side is pressed.
    /// </summary>
    public void Left_add_point()
    {
        _current_point += _increase_point;
    }

    public void Right_add_point()
    {
        _current_point += _increase_point;
    }
}
