/*
 * Runs a four-digit keypad. PushButton places a copy of the pressed digit's object at the next
 * panel slot and appends the digit to compositeKey, while a negative intParam wipes the entry.
 * CheckValidKeyNumber compares the entry with key. Clear destroys the spawned digits and empties
 * the entry, both when the puzzle starts and when it ends.
 */
using UnityEngine;

public class DigitalDoorLockBehaviour : MonoBehaviour
{
    public GameObject[] digits;     //0,1,2,3,4,5,6,7,8,9
    public Transform[]  panels;     //0,1,2,3
    public string key = "1234";

    private GameObject[] numPanels = new GameObject[4];
    private string compositeKey = string.Empty;

    private void Awake()
    {
    }

    public void StartPuzzle()
    {
        Clear();
    }

    public void EndPuzzle()
    {
        Clear();
    }

    private void Clear()
    {
        for (int i = 0; i < 4; i++)
        {
            if (numPanels[i] != null)
            {
                GameObject.Destroy(numPanels[i]);
                numPanels[i] = null;
            }
        }

        compositeKey = string.Empty;
    }

    public void PushButton(EventTriggerMessage message)
    {
        if (message.intParam < 0)
        {
            Clear();
            return;
        }

        // Presses after the fourth are ignored, and intParam must be a valid index into digits.
        if (compositeKey.Length < 4)
        {
            numPanels[compositeKey.Length] = (GameObject)GameObject.Instantiate(digits[message.intParam],
                                                panels[compositeKey.Length].position, panels[compositeKey.Length].rotation);
            numPanels[compositeKey.Length].transform.parent = transform.parent;
            numPanels[compositeKey.Length].SetActive(true);

            // The int is appended as decimal text, so pressing 1, 2, 3 and 4 gives "1234".
            compositeKey += message.intParam;
        }
    }

    public void CheckValidKeyNumber(EventTriggerMessage message)
    {
        message.result = (this.compositeKey == key) ? EventTriggerMessage.ResultOK : EventTriggerMessage.ResultError;
    }
}
