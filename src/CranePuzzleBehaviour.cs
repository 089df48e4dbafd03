/*
 * Runs a crane-collecting puzzle. The number of cranes that may be shown is 3 plus the player's
 * count of item 50080, and OnCheckCraneAttachable allows placing a crane only while fewer than
 * that are visible. A per-frame coroutine pairs cranes[i] with dynamicCranes[i], hides extra slots
 * and watches for completion, so dynamicCranes must be at least as long as cranes. The puzzle
 * clears when eight are allowed, all eight static cranes show and slot 4 is hidden; only isClear
 * is saved, and a cleared puzzle disables its own object in OnInitialize.
 */
using UnityEngine;
using System.Collections;

public class CranePuzzleBehaviour : MonoBehaviour
{
    public GameObject[] cranes;
    public GameObject[] dynamicCranes;
    public GameObject craneWhite;
    public EventTrigger clearTrigger;

    bool isClear;
    int craneItemCount;

    public void OnInitialize()
    {
        if (isClear)
        {
            // Indexing slot 4 needs at least five entries in cranes.
            if (cranes != null && cranes[4] != null)
                cranes[4].SetActive(false);
            gameObject.SetActive(false);
            return;
        }
        if (cranes != null)
        {
            for (int i=0; i<cranes.Length; ++i)
                cranes[i].SetActive(i == 0 || i == 1 || i == 4);
        }
        if (craneWhite != null)
            craneWhite.SetActive(false);
    }

    public void OnStart()
    {
        if (isClear == true)
            return;

        // E.g. holding 5 of item 50080 allows 8 cranes, the count the clear check needs.
        craneItemCount = 3 + Global.playerInfo.GetItemQuantity(50080);
        
        if (cranes != null)
        {
            for (int i=0; i<cranes.Length; ++i)
                cranes[i].SetActive(i == 0 || i == 1 || i == 4);
        }
        
        StartCoroutine("CoroutineUpdate");
    }

    public void OnEnd()
    {
        StopAllCoroutines();
        
        if (cranes != null)
        {
            for (int i=0; i<cranes.Length; ++i)
                cranes[i].SetActive(i == 0 || i == 1 || i == 4);
        }
    }

    public void OnCheckCraneAttachable(EventTriggerMessage message)
    {
        if (isClear)
        {
            message.result = EventTriggerMessage.ResultError;
            return;
        }
        
        // Counts both arrays separately, so a slot shown in both counts twice here.
        int visibleCrane = 0;

        for (int i=0; i<cranes.Length; ++i)
        {
            if (cranes[i].activeSelf == true)
                visibleCrane++;
        }

        for (int i=0; i<dynamicCranes.Length; ++i)
        {
            if (dynamicCranes[i].activeSelf == true)
                visibleCrane++;
        }

        if (visibleCrane < craneItemCount)
        {
            message.result = EventTriggerMessage.ResultOK;
            return;
        }

        message.result = EventTriggerMessage.ResultError;
    }

    IEnumerator CoroutineUpdate()
    {
        yield return null;
        
        int visibledCraneCount = 0;

        while (true)
        {
            visibledCraneCount = 0;

            for (int i=0; i<cranes.Length; ++i)
            {
                // Here a slot counts once if either of its two objects is shown.
                if (cranes[i].activeSelf || dynamicCranes[i].activeSelf)
                    ++visibledCraneCount;
            }

            if (visibledCraneCount > craneItemCount)
            {
                // Hides visible slots from the lowest index up until the count reaches the limit;
                // e.g. 6 visible with a limit of 4 hides the first two visible slots.
                for (int i=0; i<cranes.Length && visibledCraneCount > craneItemCount; ++i)
                {
                    if (cranes[i].activeSelf || dynamicCranes[i].activeSelf)
                    {
                        cranes[i].SetActive(false);
                        dynamicCranes[i].SetActive(false);

                        // Turns the parent off and on within the same frame, so it passes through
                        // its disable and enable steps.
                        dynamicCranes[i].transform.parent.gameObject.SetActive(false);
                        dynamicCranes[i].transform.parent.gameObject.SetActive(true);

                        --visibledCraneCount;
                    }
                }
            }

            // Recounts only the static cranes for the clear check.
            visibledCraneCount = 0;
            
            for (int i=0; i<cranes.Length; ++i)
            {
                if (cranes[i].activeSelf)
                    ++visibledCraneCount;
            }

            if (craneItemCount == 8 && visibledCraneCount == 8 && !cranes[4].activeSelf)
            {
                if (craneWhite != null)
                    craneWhite.SetActive(true);

                if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy)
                    clearTrigger.Trigger();

                isClear = true;
                break;
            }

            yield return null;
        }
    }

    void Save(LevelInfoArgs args)
    {
        // One byte, holding only the clear flag.
        int bufferLen = sizeof(bool);
 
        args.data = new byte[bufferLen];
 
        int offset = 0;
        System.Buffer.BlockCopy(System.BitConverter.GetBytes(isClear), 0, args.data, offset, sizeof(bool));

        args.proceed = true;
    }

    void Load(LevelInfoArgs args)
    {
        isClear = System.BitConverter.ToBoolean(args.data, 0);
        args.proceed = true;
    }
}
