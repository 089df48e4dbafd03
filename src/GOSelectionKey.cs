/*
 * A keyframe holding a selection id and a caption id, both -1 when unset. The setters report
 * whether they changed the value, and create_clone copies only the frame and the two ids.
 */
using UnityEngine;

[System.Serializable]
public class GOSelectionKey: GOKey
{
    public int _selection_id = -1;
    public int _caption_id = -1;

    public GOSelectionKey() { }

    public bool set_selection_id(int id)
    {
        if (_selection_id != id)
        {
            _selection_id = id;
            return true;
        }
        return false;
    }

    public bool set_caption_id(int id)
    {
        if (_caption_id != id)
        {
            _caption_id = id;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds nothing to the base cleanup.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
    }

    public override GOKey create_clone()
    {
        GOSelectionKey p = GOSelectionKey.CreateInstance<GOSelectionKey>();

        p._frame = _frame;
        p._selection_id = _selection_id;
        p._caption_id = _caption_id;

        return p;
    }
}
