/*
 * Keeps one of a list of SelectableEx elements current, makes it the EventSystem selection on the
 * first frame an EventSystem exists after enabling or Init, and locks the other elements when one
 * is submitted. NotifySelectOn and NotifySubmit update the shared currentSelectIndex and submit
 * state. Init clears the submit flag and schedules the reselection again, so callers use it to go
 * from a submitted element back to free navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectableGroup : MonoBehaviour
{
    public int enableSelectIndex; // 최초로 선택해둘 인덱스
    public bool enableInit = true; // 액티브 될때, 마지막 선택 요소를 셀렉트 시킬지 유무
    public List<SelectableEx> selectAbles; // 선택 가능 한 항목

    public int currentSelectIndex;
    private int mSubmitIndex; // 서브밋된 항목의 인덱스

    bool isInit;
    bool mSubmit;
    public bool IsSubmit { get { return mSubmit; } }
    public int SubmitIndex { get { return mSubmitIndex; } }

    void OnEnable()
    {
        // With enableInit false, enabling schedules no reselection and keeps currentSelectIndex
        // from before.
        if (enableInit)
        {
            isInit = true;
            currentSelectIndex = enableSelectIndex;
        }
    }

    void UpdateInit()
    {
        if (EventSystem.current)
        {
            isInit = false;
            SelectableEx select = selectAbles[currentSelectIndex];
            // Audio on that element is muted only across the deselect and reselect below.
            select.SetAudioMute(true);
            select.OnDeselect();
            // Clearing first makes the next call a real change even when this object was already
            // selected, so its select handling runs again.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(select.gameObject);
            select.SetAudioMute(false);
        }
    }

    public void AddSelectable(SelectableEx selectAble)
    {
        selectAbles.Add(selectAble);
    }

    public void RemoveSelectable(SelectableEx selectAble)
    {
        selectAbles.Remove(selectAble);
    }

    protected virtual void NotifySelectOn(SelectableEx selectAble)
    {
        // If the same element is listed twice, the later index wins.
        for (int i = 0; i < selectAbles.Count; ++i)
        {
            if (selectAbles[i] == selectAble)
            {
                currentSelectIndex = i;
            }
            else
            {
                selectAbles[i].OnDeselect();
            }
        }
    }

    protected virtual void NotifySubmit(SelectableEx selectAble)
    {
        for (int i = 0; i < selectAbles.Count; ++i)
        {
            if (selectAbles[i] != selectAble)
            {
                // Every other element is made non-interactive, and nothing here turns them back
                // on, so callers such as InitMenuList call SetInteractive(true) before Init.
                SetInteractive(i, false);
                continue;
            }
            mSubmitIndex = i;
        }
        mSubmit = true;
    }

    public void SetInteractive(bool state)
    {
        for (int i = 0; i < selectAbles.Count; ++i)
        {
            selectAbles[i].SetInteractive(state);
        }
    }

    public void SetInteractive(int index, bool state)
    {
        selectAbles[index].SetInteractive(state);
    }

    void Update()
    {
        // Retried each frame until an EventSystem exists, then UpdateInit clears the flag.
        if (isInit) UpdateInit();
    }

    public SelectableEx GetSelectable(int index)
    {
        // Out-of-range indexes, including any index on an empty list, give null.
        if (index < 0 || index > selectAbles.Count - 1) return null;
        return selectAbles[index];
    }

    public void Init()
    {
        mSubmit = false;
        isInit = true;
    }
}
