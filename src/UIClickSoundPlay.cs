/*
 * Plays the named UI sound whenever this object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClickSoundPlay : MonoBehaviour, IPointerClickHandler 
{
	public string soundName;

	public void OnPointerClick(PointerEventData eventData)
	{
        Global.soundManager.PlayAudioUI(soundName, string.Empty);
	}
}
