/*
 * Moves a translation track's actor from one key to the next: at its start frame the actor is
 * placed at the start key's position and eases to the end key's position by the end frame; with
 * no end key it is only placed.
 */
using UnityEngine;

[System.Serializable]
public class GOTranslationAction : GOAction
{
	public GOTrack _track;
	public int _end_frame = -1;
	public Vector3 _start_position;
	public Vector3 _end_position;
	public GOTween.EaseType _ease_type = GOTween.EaseType.linear;
	public AnimationCurve _custom_ease;

	public GOTranslationAction() { }

	public override void execute(int frameRate, float delay)
	{
		Transform actor = _track != null ? _track.get_actor_transform_by_index(_track.actor_index, true) : null;
		if (actor == null)
		{
			Utils.WDLogger.LogWarning("GOTranslationAction: no actor for index " + (_track != null ? _track.actor_index : 0));
			return;
		}
		float wait = get_wait_time(frameRate, delay);
		GOTween.MoveTo(actor.gameObject, GOTween.Hash("delay", wait, "time", 0f, "position", _start_position));
		if (_end_frame < 0)
			return;
		GOTween.MoveTo(actor.gameObject, GOTween.Hash("delay", wait, "time", (float)(_end_frame - _start_frame) / (float)frameRate,
			"position", _end_position, "easetype", _ease_type, "easecurve", _custom_ease));
	}
}
