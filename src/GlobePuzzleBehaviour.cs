/*
 * Runs a globe puzzle that clears once every pin is placed. OnStart hides the pins, reads how many
 * pin items the player holds and records the globe's starting rotation. It then starts a per-frame
 * loop that fires the clear trigger once all pins are active. OnCheckPinStickable caps placements
 * at the item count. Each frame the loop also calls PadStateChange, which switches between
 * tag-based dragging and a gamepad coroutine that rolls the globe around z.
 */
using UnityEngine;

public class GlobePuzzleBehaviour : MonoBehaviour
{
    public GameObject[] pins;
    public EventTrigger clearTrigger;

   
    
    /// <summary>
    /// Item count read in OnStart; active pins may not exceed it.
    /// </summary>
    int pinItemCount;
    bool isClear;

    #region JoyPad
    public DragObjectBehaviour dragObject;
    /// <summary>
    /// True after drag mode was last applied, false after gamepad mode; PadStateChange acts only
    /// when the input state differs from it.
    /// </summary>
    private bool IsPadState;
    private Vector3 initRotation = Vector3.zero;
    [HideInInspector]public Vector3 rotation = Vector3.zero;

    #endregion

    /// <summary>
    /// Hides Component.transform; from OnStart on, it refers to the drag object's transform, not
    /// this object's.
    /// </summary>
    public new Transform transform { get; private set; }

	public void OnStart()
    {
        // A cleared puzzle ignores later starts.
        if(isClear == true)
        {
            return;
        }

        // The count of this item id limits how many pins may be placed.
        pinItemCount = Global.playerInfo.GetItemQuantity(50000);

        if (pins != null)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                pins[i].SetActive(false);
            }
        }

        transform = dragObject.GetComponent<Transform>();

        initRotation = transform.localRotation.eulerAngles;
        rotation = initRotation;

        StartCoroutine("CoroutineUpdate");

        // On gamepad, clearing the tag turns off tag-based dragging while PuzzleInput drives the
        // rotation; PadStateChange then returns early because IsPadState is false.
        if (WDStandaloneInputCheckup.Instance.IsJoyPadState)
        {
            dragObject.tag = "Untagged";
            StartCoroutine(nameof(PuzzleInput));
            IsPadState = false;
        }
        PadStateChange();

        EventDispatcher.Dispatch(new EventObject("control_guide_type", LobbyControlGuide.ControlGuideType.Rotation));
    }

    private void PadStateChange()
    {
        if (WDStandaloneInputCheckup.Instance.IsJoyPadState == false)
        {
            if (IsPadState == true)
                return;

            dragObject.tag = "DragObject";
            this.StopCoroutine(nameof(PuzzleInput));
            IsPadState = true;


        }
        else
        {
            if (IsPadState == false)
                return;

            dragObject.tag = "Untagged";
            StartCoroutine(nameof(PuzzleInput));
            IsPadState = false;
        }
    }
    void OnDisable()
    {
        EventDispatcher.Dispatch(new EventObject("control_guide_enable", false));
    }

    public void OnEnd()
    {
        StopAllCoroutines();

       
        if (pins != null)
        {
            for (int i = 0; i < pins.Length; i++)
            {
                pins[i].SetActive(false);
            }
        }

        // The current orientation becomes the new start, so a later gamepad session rolls the
        // globe from where it was left.
        initRotation = transform.localRotation.eulerAngles;
        rotation = initRotation;

        EventDispatcher.Dispatch(new EventObject("control_guide_enable", false));
    }

	public void OnCheckPinStickable(EventTriggerMessage message)
    {
        // The answer is 0 when fewer pins are active than items held and 1 otherwise; for example,
        // with 2 active pins and 3 items the answer is 0. A cleared puzzle always answers 1.
        if (isClear == true)
        {
            message.result = 1;
            return;
        }

        int cnt = 0;
        for (int i = 0; i < pins.Length; i++)
        {
            if (pins[i].activeSelf == true)
            {
                cnt++;
            }
        }
        
        if (cnt < pinItemCount)
        {
            message.result = 0;
        }
        else
        {
            message.result = 1;
        }
    }

    System.Collections.IEnumerator CoroutineUpdate()
    {
        yield return null;

        int visibledPinCount = 0;
        while (true)
        {
            PadStateChange();
            visibledPinCount = 0;
            if (pins != null)
            {
                for (int i = 0; i < pins.Length; i++)
                {
                    if (pins[i].activeSelf == true)
                    {
                        visibledPinCount++;
                    }
                }
            }

            // An empty pins array clears on the first check.
            if (visibledPinCount >= pins.Length)
            {
                if (clearTrigger != null && clearTrigger.gameObject.activeInHierarchy)
                {
                    clearTrigger.Trigger();
                }

                // The loop ends here, so PadStateChange is no longer called each frame.
                isClear = true;
                break;
            }

            yield return null;
        }
    }
    #region JoyPad

    System.Collections.IEnumerator PuzzleInput()
    {
        yield return null;

        Vector2 ControllerVel = Vector2.zero;
        Vector3 dragObjectVelocity = Vector3.zero;

        while (true)
        {
            yield return null;
            dragObjectVelocity = Vector3.zero;
            ControllerVel = Vector2.zero;

            // Only z changes; x and y are reset to the starting angles on each pass. The run key
            // wins if both keys are held.
            dragObjectVelocity.x = initRotation.x;
            dragObjectVelocity.y = initRotation.y;


            if (Input.GetKey((KeyCode)Global.config.joypadRun))
            {
                rotation.z += 4;
            }
            else if (Input.GetKey((KeyCode)Global.config.joypadLighter))
            {
                rotation.z += -4;
            }


            // With two yields per pass, the body runs every other frame, so holding run for 10
            // frames turns z by 5 × 4 = 20 degrees.
            dragObjectVelocity.z = rotation.z;

            dragObject.transform.localRotation = Quaternion.Euler(dragObjectVelocity);
 
            yield return null;
        }
    }

    #endregion
}
