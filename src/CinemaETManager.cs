/*
 * Puts the scene back after a cut scene run by the event graph. When the cinema state begins
 * (GameManager.isCinemaState turns on, checked each frame, or begin_cinema called directly) it
 * records which doors are closed and the light setting: the ambient colour and intensity
 * (GOAmbientSaveInfo), the direction light (with whether it lights the "Character" layer) and the
 * character point light (GOSaveLightInfo), and the direction light's shadows (GOShadowSaveInfo).
 * The cut scene's end node calls close_door, which closes at once every recorded door the cut scene
 * opened, and then end_cinema_lightsetting, which restores the recorded light setting. Without a
 * recording both do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CinemaETManager : Singleton<CinemaETManager>
{
	/// <summary> The direction light; RenderSettings.sun when not set. </summary>
	public Light directionLight;
	/// <summary> The point light that lights the characters in close-ups. </summary>
	public Light pointLight;

	List<DoorBehaviour> closedDoors = new List<DoorBehaviour>();
	GOAmbientSaveInfo ambientInfo;
	GOSaveLightInfo lightInfo;
	GOShadowSaveInfo shadowInfo;
	bool wasCinemaState;

	void Update()
	{
		bool cinemaState = GameManager.instance != null && GameManager.instance.isCinemaState;
		if (cinemaState && !wasCinemaState)
		{
			begin_cinema();
		}
		wasCinemaState = cinemaState;
	}

	public void begin_cinema()
	{
		closedDoors.Clear();
		foreach (DoorBehaviour door in FindObjectsOfType<DoorBehaviour>())
		{
			if (!door.isOpened)
				closedDoors.Add(door);
		}

		ambientInfo = new GOAmbientSaveInfo();
		ambientInfo.r = RenderSettings.ambientLight.r;
		ambientInfo.g = RenderSettings.ambientLight.g;
		ambientInfo.b = RenderSettings.ambientLight.b;
		ambientInfo.intensity = RenderSettings.ambientIntensity;

		lightInfo = new GOSaveLightInfo();
		shadowInfo = null;
		Light direction = GetDirectionLight();
		if (direction != null)
		{
			Vector3 angles = direction.transform.eulerAngles;
			lightInfo.direction_rotation_x = angles.x;
			lightInfo.direction_rotation_y = angles.y;
			lightInfo.direction_rotation_z = angles.z;
			lightInfo.direction_color_r = direction.color.r;
			lightInfo.direction_color_g = direction.color.g;
			lightInfo.direction_color_b = direction.color.b;
			lightInfo.direction_intensity = direction.intensity;
			lightInfo.direction_active = direction.gameObject.activeSelf;
			lightInfo.direction_char_light = (direction.cullingMask & CharacterLayerMask()) != 0;

			shadowInfo = new GOShadowSaveInfo();
			shadowInfo.strength = direction.shadowStrength;
			shadowInfo.bias = direction.shadowBias;
			shadowInfo.normalBias = direction.shadowNormalBias;
			shadowInfo.nearPlane = direction.shadowNearPlane;
		}
		if (pointLight != null)
		{
			Vector3 position = pointLight.transform.position;
			lightInfo.point_position_x = position.x;
			lightInfo.point_position_y = position.y;
			lightInfo.point_position_z = position.z;
			lightInfo.point_color_r = pointLight.color.r;
			lightInfo.point_color_g = pointLight.color.g;
			lightInfo.point_color_b = pointLight.color.b;
			lightInfo.point_intensity = pointLight.intensity;
			lightInfo.point_active = pointLight.gameObject.activeSelf;
		}
	}

	public void close_door()
	{
		for (int i = 0; i < closedDoors.Count; ++i)
		{
			if (closedDoors[i] != null && closedDoors[i].isOpened)
			{
				closedDoors[i].ForcedCloseDoor();
			}
		}
		closedDoors.Clear();
	}

	public void end_cinema_lightsetting()
	{
		if (ambientInfo != null)
		{
			RenderSettings.ambientLight = new Color(ambientInfo.r, ambientInfo.g, ambientInfo.b);
			RenderSettings.ambientIntensity = ambientInfo.intensity;
			ambientInfo = null;
		}

		if (lightInfo == null)
			return;

		Light direction = GetDirectionLight();
		if (direction != null)
		{
			direction.transform.eulerAngles = new Vector3(lightInfo.direction_rotation_x, lightInfo.direction_rotation_y, lightInfo.direction_rotation_z);
			direction.color = new Color(lightInfo.direction_color_r, lightInfo.direction_color_g, lightInfo.direction_color_b);
			direction.intensity = lightInfo.direction_intensity;
			direction.gameObject.SetActive(lightInfo.direction_active);
			direction.cullingMask = lightInfo.direction_char_light ? (direction.cullingMask | CharacterLayerMask()) : (direction.cullingMask & ~CharacterLayerMask());
			if (shadowInfo != null)
			{
				direction.shadowStrength = shadowInfo.strength;
				direction.shadowBias = shadowInfo.bias;
				direction.shadowNormalBias = shadowInfo.normalBias;
				direction.shadowNearPlane = shadowInfo.nearPlane;
			}
		}
		if (pointLight != null)
		{
			pointLight.transform.position = new Vector3(lightInfo.point_position_x, lightInfo.point_position_y, lightInfo.point_position_z);
			pointLight.color = new Color(lightInfo.point_color_r, lightInfo.point_color_g, lightInfo.point_color_b);
			pointLight.intensity = lightInfo.point_intensity;
			pointLight.gameObject.SetActive(lightInfo.point_active);
		}
		lightInfo = null;
		shadowInfo = null;
	}

	/// <summary> The "Character" layer's bit; whether the direction light lights the characters. </summary>
	static int CharacterLayerMask()
	{
		int layer = LayerMask.NameToLayer("Character");
		return layer >= 0 ? 1 << layer : 0;
	}

	Light GetDirectionLight()
	{
		return directionLight != null ? directionLight : RenderSettings.sun;
	}
}
