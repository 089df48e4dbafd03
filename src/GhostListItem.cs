/*
 * Shows one ghost collection entry from a cached GhostCollectionData that SetData stores and
 * UpdateUI redraws. The entry unlocks once the ghost is met or its story is found. The name shows
 * only with the story, and the picture only after meeting. Select, Deselect and Lock hand the
 * three graphics to WGUI.TransitionColorTint with Highlight, Normal or Disabled, and mLock makes
 * Select and Deselect ignore locked entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using JsonFx.Json;

public class GhostListItem : MonoBehaviour
{
    public Image ghostImage;
    public Text ghostNameText;
    public Image backgroundImage;

    /// <summary>
    /// Set only by UpdateUI; while it is true, Select and Deselect return early and the Disabled
    /// tint is kept.
    /// </summary>
    bool mLock = false;

    [Header("상태 색상")]
    public ColorBlock color;
	
	public GhostCollectionData ghostCollectionDataCache;

    /// <summary>
    /// Stores a copy of the struct, so later changes by the caller appear only after another
    /// SetData.
    /// </summary>
    public void SetData(GhostCollectionData ghostCollectionData)
	{
		ghostCollectionDataCache = ghostCollectionData;
        UpdateUI();
    }

    public void UpdateUI()
    {
        if( ghostCollectionDataCache.getEncounter == true || ghostCollectionDataCache.getStory == true)
        {
            mLock = false;
            // mLock is cleared first because Deselect ignores locked entries; this order restores
            // the Normal tint on an entry that was locked before.
            Deselect();
        }
        else
        {
            mLock = true;
            Lock();
        }

        if( ghostCollectionDataCache.getStory == true)
        {
            ghostNameText.text = Global.stringManager.GetString(ghostCollectionDataCache.data.NAMESTRING);
        }
        else
        {
            ghostNameText.text = string.Empty;
        }

        if( ghostCollectionDataCache.getEncounter == true)
        {
            ghostImage.enabled = true;
            ghostImage.sprite = SpriteListData.GetSprite(ghostCollectionDataCache.data.GHOSTIMG);
        }
        else
        {
            ghostImage.enabled = false;
        }
    }

    public void Select()
    {
        if (IsLock() == true)
            return;

        WGUI.TransitionColorTint(ghostNameText, WGUI.State.Highlight, color, false);
        WGUI.TransitionColorTint(backgroundImage, WGUI.State.Highlight, color, false);
        WGUI.TransitionColorTint(ghostImage, WGUI.State.Highlight, color, false);
    }

    public void Deselect()
    {
        if (IsLock() == true)
            return;

        WGUI.TransitionColorTint(ghostNameText, WGUI.State.Normal, color, false);
        WGUI.TransitionColorTint(backgroundImage, WGUI.State.Normal, color, false);
        WGUI.TransitionColorTint(ghostImage, WGUI.State.Normal, color, false);
    }

    public void Lock()
    {
        WGUI.TransitionColorTint(ghostNameText, WGUI.State.Disabled, color, false);
        WGUI.TransitionColorTint(backgroundImage, WGUI.State.Disabled, color, false);
        WGUI.TransitionColorTint(ghostImage, WGUI.State.Disabled, color, false);
    }

    public bool IsLock()
    {
        return mLock;
    }
}

public struct GhostCollectionData
{
	public CollectionGhostData data;
	public bool getStory;
    public bool getEncounter;

	/// <summary>
	/// Takes the encounter flag before the story flag, the reverse of the field order.
	/// </summary>
	public GhostCollectionData(CollectionGhostData data, bool getEncounter, bool getStroy)
	{
		this.data = data;
		this.getStory = getStroy;
        this.getEncounter = getEncounter;
	}
}
