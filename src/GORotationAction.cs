/*
 * Turns a rotation track's actor from one key to the next: at its start frame the actor takes
 * the start key's rotation and eases to the end key's rotation by the end frame. When the end key
 * is set to instant invoke, or there is no end key, the actor only takes the start rotation (the
 * end key's rotation then comes at once, on its own frame).
 */
using UnityEngine;

[System.Serializable]
public class GORotationAction : GOAction
{
	public GOTrack _track;
	public int _end_frame = -1;
	public Quaternion _start_rotation = Quaternion.identity;
	public Quaternion _end_rotation = Quaternion.identity;
	public GOTween.EaseType _ease_type = GOTween.EaseType.linear;
	public AnimationCurve _custom_ease;
	public bool _instant;

	public GORotationAction() { }

	public override void execute(int frameRate, float delay)
	{
		Transform actor = _track != null ? _track.get_actor_transform_by_index(_track.actor_index) : null;
		if (actor == null)
		{
			Utils.WDLogger.LogWarning("GORotationAction: no actor for index " + (_track != null ? _track.actor_index : 0));
			return;
		}
		float wait = get_wait_time(frameRate, delay);
		GOTween.RotateTo(actor.gameObject, GOTween.Hash("delay", wait, "time", 0f, "rotation", _start_rotation));
		if (_instant)
			return;
		GOTween.RotateTo(actor.gameObject, GOTween.Hash("delay", wait, "time", (float)(_end_frame - _start_frame) / (float)frameRate,
			"rotation", _end_rotation, "easetype", _ease_type, "easecurve", _custom_ease));
	}
}
