/*
 * Runs a looping drag, touch and shake challenge by switching four panels on and off. Five seconds
 * after enabling, the drag and drop panels appear. Completing the drag shows the touch panel,
 * completing touch shows shake, and completing shake returns to drag and drop. Callers drive the
 * loop by calling the complete_ methods in that order.
 */
using UnityEngine;
using System.Collections;

public class QuickTimeEventManager : Singleton<QuickTimeEventManager>
{
    //시간이 지나면 드래그 드랍을 하라고 쿼려 이벤트를 발생한다. //
    //드래그 드랍이 완료되면 터치, 흔들기 이벤트로 넘어간다. 흔들기 이벤트가 완료되면 다시 드래그 드랍 이벤트로 돌아간다. //
    public GameObject _drag_panel;
    public GameObject _drop_panel;
    public GameObject _touch_panel;
    public GameObject _shake_panel;

	void Start () 
	{
	}

    #region Function Area 메소드 영역
    void OnEnable()
    {
        // The coroutine is started by name, and StopAllCoroutines in complete_drag_event is what
        // cancels it; each re-enable starts a fresh 5-second wait.
        StartCoroutine("StartQuickTimeEvent");
    }

    IEnumerator StartQuickTimeEvent()
    { 
        yield return new WaitForSeconds(5.0f);
        _drag_panel.SetActive(true);
        _drop_panel.SetActive(true);
    }

    public void complete_touch_event()
    { 
        _touch_panel.SetActive(false);
        _shake_panel.SetActive(true);
    }

    public void complete_shake_event()
    { 
        _shake_panel.SetActive(false);

        _drag_panel.SetActive(true);
        _drop_panel.SetActive(true);
    }

    public void complete_drag_event()
    {
        // Cancels the delayed show from OnEnable if it is still waiting, so it cannot turn drag
        // and drop back on once the touch step has begun.
        StopAllCoroutines();

        _drag_panel.SetActive(false);
        _drop_panel.SetActive(false);

        _touch_panel.SetActive(true);
    }
    #endregion
}
