/*
 * Controls the system mouse cursor. Menus, tutorials and the save panel show or hide it through
 * SetVisible; SetIcon changes its image, e.g. to the grip hand while the player turns a dial. The
 * image of each icon is the texture Resources/Cursors/<IconType>; an icon without a texture uses
 * the system arrow. The in-game pointer drawn by the UI is MouseIcon, not this cursor.
 */
using UnityEngine;

public class CursorManager
{
	public enum IconType
	{
		Normal,
		DialGrip,
	}

	const string ICON_PATH_FORMAT = "Cursors/{0}";

	IconType mCurrentIcon = IconType.Normal;

	public void SetVisible( bool visible )
	{
		Cursor.visible = visible;
	}

	public void SetIcon( IconType iconType )
	{
		// Dragging sets the icon every frame; only a change reloads the image.
		if (mCurrentIcon == iconType)
			return;

		mCurrentIcon = iconType;

		Texture2D texture = Resources.Load(string.Format(ICON_PATH_FORMAT, iconType), typeof(Texture2D)) as Texture2D;
		if (texture == null && iconType != IconType.Normal)
		{
			Utils.WDLogger.LogWarning("Cursor image not found : " + iconType);
		}

		// The arrow points from its top-left corner; the other icons are centred on the pointer.
		Vector2 hotspot = Vector2.zero;
		if (texture != null && iconType != IconType.Normal)
		{
			hotspot = new Vector2(texture.width * 0.5f, texture.height * 0.5f);
		}

		Cursor.SetCursor(texture, hotspot, CursorMode.Auto);
	}
}
