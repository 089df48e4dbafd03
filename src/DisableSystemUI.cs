/*
 * Offers a static check that returns at once unless on Android.
 */
using UnityEngine;

public class DisableSystemUI
{
	public DisableSystemUI()
	{

	}
	public static void	DisableNavUI()
	{
		if( Application.platform != RuntimePlatform.Android)
		{
			return;
		}
	}
}
