/*
 * Puts caller-supplied textures and strings into fixed UI slots chosen by index, and shows one
 * status message in a separate text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamStatsAndAchievementsTestUI : MonoBehaviour {
	public Text m_Msg;
	public RawImage[] m_aImage = new RawImage[4];
	public Text[] m_aText = new Text[4];

	public void SetImage( Texture2D tex , int iIndex )
	{
		// An out-of-range index, such as 4 with the default four slots, is ignored and nothing
		// changes.
		if( iIndex < 0 || m_aImage.Length <= iIndex )
			return;
		m_aImage[iIndex].texture = tex;
	}
	public void SetText( string sText , int iIndex )
	{
		if( iIndex < 0 || m_aText.Length <= iIndex )
			return;
		m_aText[iIndex].text = sText;
	}
	public void SetTextMsg( string sMsg )
	{
		m_Msg.text = sMsg;
	}
}
