/*
 * Runs a panel puzzle in which the player places math panels into slots, limited by how many panel
 * items they hold. OnStart reads that quantity and starts a per-frame coroutine that hides extra
 * panels and detects the finished state. OnCheckMathPanelStickable answers whether another panel
 * may be placed. Once every slot shows its static panel and the held quantity equals the slot
 * count, the clear trigger fires and isClear, which is saved, makes later setup calls return
 * early.
 */
using System;
using System.Collections;
using UnityEngine;

public class MathSchedulePuzzleBehaviour : MonoBehaviour
{
    public GameObject[] mathTables;
    public GameObject[] dynamicMathTables;

    public EventTrigger clearTrigger = null;

    private bool isClear = false;
    /// <summary>
    /// Quantity of item 50070, read at OnStart; it caps how many slots may show a panel.
    /// </summary>
    private int mathPanelItemCount = 0;

    public void OnInitialize()
    {
        if (this.isClear)
        {
            return;
        }
        if (this.mathTables != null)
        {
            for (int i = 0; i < this.mathTables.Length; i++)
            {
                this.mathTables[i].SetActive(false);
            }
        }
    }

    public void OnStart()
    {
        if (this.isClear)
        {
            return;
        }
        this.mathPanelItemCount = Global.playerInfo.GetItemQuantity(50070);
        if (this.mathTables != null)
        {
            for (int i = 0; i < this.mathTables.Length; i++)
            {
                this.mathTables[i].SetActive(false);
            }
        }
        this.StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        this.StopAllCoroutines();

        if (this.mathTables != null)
        {
            for (int i = 0; i < this.mathTables.Length; i++)
            {
                this.mathTables[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Result 0 allows placing another panel and 1 refuses; a cleared puzzle always refuses. Static
    /// and dynamic panels are counted separately, so with 2 held items and one of each active, the
    /// count reaches 2 and placement is refused.
    /// </summary>
    public void OnCheckMathPanelStickable(EventTriggerMessage message)
    {
        if (this.isClear)
        {
            message.result = 1;
            return;
        }
        int currentItemCount = 0;
        for (int i = 0; i < this.mathTables.Length; i++)
        {
            if (this.mathTables[i].activeSelf)
            {
                currentItemCount++;
            }
        }
        for (int i = 0; i < this.dynamicMathTables.Length; i++)
        {
            if (this.dynamicMathTables[i].activeSelf)
            {
                currentItemCount++;
            }
        }
        if (currentItemCount < this.mathPanelItemCount)
        {
            message.result = 0;
            return;
        }
        message.result = 1;
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;
        int visibledMathPanelCount = 0;

        while (true)
        {
            visibledMathPanelCount = 0;
            for (int i = 0; i < this.mathTables.Length; i++)
            {
                if (this.mathTables[i].activeSelf || this.dynamicMathTables[i].activeSelf)
                    visibledMathPanelCount++;
            }

            // When too many panels are showing, slots are emptied from index 0 upward until the
            // count equals the held quantity: 4 showing with 3 held empties only the first
            // occupied slot.
            if (visibledMathPanelCount > this.mathPanelItemCount)
            {
                for (int i = 0; i < this.mathTables.Length && visibledMathPanelCount > this.mathPanelItemCount; i++)
                {
                    if (this.mathTables[i].activeSelf || this.dynamicMathTables[i].activeSelf)
                    {
                        this.mathTables[i].SetActive(false);
                        this.dynamicMathTables[i].SetActive(false);
                        // Turning the dynamic panel's parent off and on again runs the disable and
                        // enable handlers of the components beneath it.
                        this.dynamicMathTables[i].transform.parent.gameObject.SetActive(false);
                        this.dynamicMathTables[i].transform.parent.gameObject.SetActive(true);
                        visibledMathPanelCount--;
                    }
                }
            }

            // Completion counts only static panels, and only when the held quantity equals the
            // slot count, so every slot must be filled.
            visibledMathPanelCount = 0;
            for (int i = 0; i < this.mathTables.Length; i++)
            {
                if (this.mathTables[i].activeSelf)
                    visibledMathPanelCount++;
            }
            if (this.mathPanelItemCount == this.mathTables.Length && visibledMathPanelCount >= this.mathTables.Length)
            {
                if (this.clearTrigger != null && this.clearTrigger.gameObject.activeInHierarchy)
                {
                    this.clearTrigger.Trigger();
                }
                this.isClear = true;
                break;
            }

            yield return null;
        }
    }
    void Save(LevelInfoArgs args)
    {
        args.data = new byte[1];
        // A single byte holds isClear; after a load, a true value makes OnInitialize, OnStart and
        // the placement check skip the puzzle.
        Buffer.BlockCopy(BitConverter.GetBytes(this.isClear), 0, args.data, 0, 1);
        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        this.isClear = BitConverter.ToBoolean(args.data, 0);
        args.proceed = true;
    }
}
