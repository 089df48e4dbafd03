/*
 * On enable, loads the texture named by _minimap from the minimap bundle and shows all of it,
 * pivoted at the center, on this object's Image.
 */
using UnityEngine;

public class DynamicMinimap : MonoBehaviour {

	public string _minimap = string.Empty;

    void OnEnable() {
		
		Texture texture = ResourceLoader.Instance.Load<Texture>("minimap.unity3d", _minimap);
		
		if(texture)
		{
			Sprite sprite = Sprite.Create((Texture2D)texture, new Rect(0, 0, (float)texture.width, (float)texture.height), new Vector2(0.5f, 0.5f));
		    GetComponent<UnityEngine.UI.Image>().sprite = sprite;
		}
    }
	
	void OnDisable() {
		
		GetComponent<UnityEngine.UI.Image>().sprite = null;
		// Clearing the sprite first drops this reference, so the unload can free the texture.
		Resources.UnloadUnusedAssets();
	}
}
