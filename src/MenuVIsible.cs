/*
 * Plays the entry animation of a set of menus each time this object is enabled. Awake collects
 * each menu's position and value tweens, OnEnable restarts both, and every frame the value tween
 * is copied into the menu's CanvasGroup alpha. Disabling sets every alpha to zero so the menus
 * start hidden next time.
 */
using UnityEngine;
using uTools;

public class MenuVisible : MonoBehaviour
{
    public GameObject[] menus;

    public uTweenPosition[] uTweenPositions;

    public uTweenValue[] uTweenValues;

    private bool init;

    void Awake()
    {
        // These arrays are rebuilt here, so anything assigned in the inspector is replaced.
        uTweenPositions = new uTweenPosition[menus.Length];

        uTweenValues = new uTweenValue[menus.Length];

        for (int i = 0; i < menus.Length; i++)
        {
            uTweenPositions[i] = menus[i].gameObject.GetComponent<uTweenPosition>();
            uTweenValues[i] = menus[i].gameObject.GetComponent<uTweenValue>();

        }
    }

    void Update()
    {
        if (init)
        {
            for (int i = 0; i < menus.Length; i++)
            {
                menus[i].GetComponent<CanvasGroup>().alpha = uTweenValues[i].value;
            }
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < menus.Length; i++)
        {
            uTweenPositions[i].ReStart();
            uTweenValues[i].ReStart();
        }

        init = true;
    }

    void OnDisable()
    {
        init = false;
        for (int i = 0; i < menus.Length; i++)
        {
            menus[i].GetComponent<CanvasGroup>().alpha = 0f;
        }
    }
}
