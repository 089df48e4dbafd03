/*
 * Checks a button code: CheckValidKeyNumber writes 0 to the message when the pressed buttons match
 * its string parameter, and 1 otherwise.
 */
using System.Text;
using UnityEngine;

public class Locker01Behaviour : MonoBehaviour
{
    public GameObject[] buttons;
    private StringBuilder keyNumberBuild = new StringBuilder();

    public void StartPuzzle()
    {
    }

    public void EndPuzzle()
    {

    }


    public void CheckValidKeyNumber(EventTriggerMessage message)
    {
        this.keyNumberBuild.Length = 0;
        for (int i = 0; i < this.buttons.Length; i++)
        {
            // A button counts as pressed when its local z is below 0.01; indices are written
            // 1-based in array order, so pressed buttons 2 and 4 give "24".
            if (this.buttons[i].transform.localPosition.z < 0.01f)
            {
                this.keyNumberBuild.Append(i + 1);
            }
        }
        message.result = (message.strParam == this.keyNumberBuild.ToString()) ? 0 : 1;
    }
}
