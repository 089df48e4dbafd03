/*
 * Shows the hidden password objects only while the player's lighter is lit with a range above 0.1
 * and the room light is off. Update toggles them only on the frames where that state changes.
 */
using UnityEngine;

public class SecretBlackboardBehaviour : MonoBehaviour
{
	public GameObject[] passwords;
	public LightControllerBehaviour lightControl;

	bool isLighterOn = false;

	void Awake()
	{
		if (passwords != null)
		{
			for (int i = 0; i < passwords.Length; i++)
			{
				passwords[i].SetActive(isLighterOn);
			}
		}
	}

	void Update()
	{
		if (!GameManager.isLoadingComplete) return;
				
		bool isDisplayed = false;
		// A null lightControl keeps the passwords hidden, whatever the lighter does.
		isDisplayed = GameManager.instance.player.lighter.isOn && lightControl != null && !lightControl.isTurnOn && GameManager.instance.player.lighter.light.range > 0.1f;               
		if (isLighterOn != isDisplayed)
		{
			if (passwords != null)
			{
				for (int i = 0; i < passwords.Length; i++)
				{
					passwords[i].SetActive(isDisplayed);
				}
			}
			isLighterOn = isDisplayed;
		}
	}
}
