/*
 * Sits on a character mesh's Animator object (CharacterBehaviour adds it when the mesh loads) and
 * hands the Animator's animation events to the character: PlaySound to its OnPlaySound, and
 * ReceiveEventMessage to whichever component of the character's object takes it (the player's
 * carrying events, the ghosts' attack events).
 */
using UnityEngine;

public class CharacterAnimationEventRelay : MonoBehaviour
{
	[HideInInspector]
	public CharacterBehaviour character;

	public void PlaySound(string sndName)
	{
		if (character != null)
		{
			character.OnPlaySound(sndName);
		}
	}

	public void ReceiveEventMessage(string message)
	{
		if (character != null)
		{
			character.SendMessage("ReceiveEventMessage", message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
