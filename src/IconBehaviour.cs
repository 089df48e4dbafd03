/*
 * Marks an interactable object for the interaction icon. The component sits on a child of the
 * object (InteractiveIconBehaviour raycasts against transform.parent) and, while enabled, is listed
 * in the static icons list the interaction icon walks. It says from which view the icon may show
 * (main camera, point camera or both), from which difficulty on, whether only for languages other
 * than Korean, which light must be on, and which sprite and string key to draw. An icon that needs
 * an item shows enabledIcon once the player holds the item, and icon otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class IconBehaviour : MonoBehaviour
{
	public enum ViewType
	{
		AlwaysShow,
		OnlyMainCamera,
		OnlyPointCamera,
	}

	/// <summary> Every enabled icon of the scene. </summary>
	public static List<IconBehaviour> icons = new List<IconBehaviour>();

	public ViewType viewType = ViewType.AlwaysShow;

	/// <summary> The icon shows only from this difficulty on; None shows it at every difficulty. </summary>
	public LevelofDifficulty difficulty = LevelofDifficulty.None;

	/// <summary> The icon points at translated text, so it is not shown in Korean. </summary>
	public bool localization;

	/// <summary> The item the interaction needs; 0 or less needs none. </summary>
	public int requiredItemID;

	/// <summary> Without a lighter the icon shows only while this light is on. </summary>
	public LightControllerBehaviour lightController;

	public Sprite icon;
	public Sprite enabledIcon;

	/// <summary> String key of the label drawn beside the icon; empty draws none. </summary>
	public string text;

	void OnEnable()
	{
		if (!icons.Contains(this))
			icons.Add(this);
	}

	void OnDisable()
	{
		icons.Remove(this);
	}

	public Sprite GetIconImage()
	{
		if (requiredItemID > 0 && enabledIcon != null && Global.playerInfo.HasItem(requiredItemID))
			return enabledIcon;
		return icon;
	}
}
