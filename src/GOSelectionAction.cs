/*
 * When run, sends delayed messages to the dialog caption manager: a caption update, a selection
 * update, or both. Each message uses the same wait, computed from the frame rate and delay.
 */
using UnityEngine;

[System.Serializable]
public class GOSelectionAction: GOAction
{
    private string _method_name = "update_dialog_selection";

    public int _selection_id = -1;
    public int _caption_id = -1;

    public GOSelectionAction() { }

    public override void execute(int frameRate, float delay)
    {
        // Ids of zero or below count as unset. With both unset, update_caption_info receives -1;
        // for example, caption 0 with selection -1 gives -1. Caption 4 with selection 0 sends only
        // the caption message.
        if (_selection_id <= 0 && _caption_id <= 0)
        {
            GOTween.SendMessage(DialogCaptionManager.Instance.gameObject, GOTween.Hash("delay", get_wait_time(frameRate, delay), "methodname", "update_caption_info", "parameter", -1));
        }
        else
        {
            if (_caption_id > 0)
            {
                GOTween.SendMessage(DialogCaptionManager.Instance.gameObject, GOTween.Hash("delay", get_wait_time(frameRate, delay), "methodname", "update_caption_info", "parameter", _caption_id));
            }
            if (_selection_id > 0)
            {
                GOTween.SendMessage(DialogCaptionManager.Instance.gameObject, GOTween.Hash("delay", get_wait_time(frameRate, delay), "methodname", _method_name, "parameter", _selection_id));
            }
        }
    }
}
