/*
 * Holds the text and voice language selectors that UILobbyLanguage reads.
 */
using UnityEngine;

public class UILobbyLanguageVariable : MonoBehaviour,UIVariable
{
	public WSelectButton V_Language;
	public WSelectButton V_VoiceLanguage;
}
