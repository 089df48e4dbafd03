/*
 * Shows one costume's image, character name and costume name. It unloads the previous texture
 * before loading the next one and unloads it again on disable, so only one costume image stays
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopCostumeDetailInfo : MonoBehaviour 
{
    public RawImage uiRawImageCostume;
    public Text uiTextCharacterName;
    public Text uiTextCostumeName;

    public void SetCostumeData(CostumeData data)
    {
        if (uiRawImageCostume.texture != null)
        {
            Resources.UnloadAsset(uiRawImageCostume.texture);
        }

        uiRawImageCostume.texture = ResourceLoader.Instance.Load<Texture>(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, data.Icon);
        // Character names are keyed by number, e.g. Character 2 reads "CHARACTER_2".
        uiTextCharacterName.text = Global.stringManager.GetString(string.Format("CHARACTER_{0}", data.Character));
        uiTextCostumeName.text = data.Name;
    }


    void OnDisable()
    {
        if (uiRawImageCostume.texture != null)
        {
            Resources.UnloadAsset(uiRawImageCostume.texture);
        }
    }
}
