/*
 * A costume picker entry. SetData stores a CostumeData and calls UpdateData, which fills in the
 * name, thumbnail, lock and worn marks. A null entry is blanked and made non-interactive. The
 * costume image bundle and texture are unloaded when the data changes or the entry is disabled.
 * Selecting the entry scales it to 1.1, and deselecting resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CostumeListItem : SelectableEx 
{
	public Material grayScaleMaterial;
	public RawImage rawImageCostume;
	public Image imageLock;
	public Image imageWear;
	public Text textCostumeName;
	
	/// <summary>
	/// Null marks an empty entry, and the unload steps in OnDisable and SetData run only when this
	/// is non-null.
	/// </summary>
	CostumeData mCostumeDataCache;
	
	public CostumeData CostumeDataCache
	{
		get { return mCostumeDataCache; }
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();
		
		if (mCostumeDataCache != null)
		{
			if (ResourceLoader.Instance)
				ResourceLoader.Instance.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE);
				
			Resources.UnloadAsset(rawImageCostume.texture);
		}
		
		mCostumeDataCache = null;
	}
	
	public void SetData(CostumeData data)
	{
		if (data == null)
		{
			SetInteractive(false);
		}	
		else
		{
			SetInteractive(true);
		}

		// Unloads only when the costume changes, so setting the same data again keeps the loaded
		// texture.
		if (mCostumeDataCache != null && mCostumeDataCache != data)
		{
			ResourceLoader.Instance.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE);
			Resources.UnloadAsset(rawImageCostume.texture);
		}

		mCostumeDataCache = data;
		
		UpdateData();
	}
	
	public void UpdateData()
	{
		if (mCostumeDataCache == null)
		{
			textCostumeName.text = string.Empty;
			imageLock.enabled = false;
			imageWear.enabled = false;
			
			rawImageCostume.texture = null;
			rawImageCostume.enabled = false;
			
			SetInteractive(false);
		}		
		else
		{
			bool lockUI = false;
			
			// A costume with Bundle 0 is never locked. Any other costume is locked and greyed out
			// until AccountManager reports it as owned.
			if(mCostumeDataCache.Bundle != 0 && !Singleton<AccountManager>.Instance.HasCostume(mCostumeDataCache.ID))
			{
				lockUI = true;
			}
			
			imageLock.enabled = lockUI;
			imageWear.enabled = Singleton<AccountManager>.Instance.GetClothedCostumeIndex((AccountManager.Character)mCostumeDataCache.Character) == mCostumeDataCache.ID;
			
			// For example, Icon "Coat01" loads the texture "Coat01_Thumbnail" from the costume
			// image bundle.
			string costumeIconTextureName = mCostumeDataCache.Icon + "_Thumbnail";
			Texture2D costumeIconTexture2D = ResourceLoader.Instance.Load<Texture2D>(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, costumeIconTextureName);
			rawImageCostume.texture = costumeIconTexture2D;
			rawImageCostume.material = lockUI ? grayScaleMaterial : null;
			rawImageCostume.enabled = true;
			
			textCostumeName.text = mCostumeDataCache.Name;
			
			SetInteractive(true);
		}
	}
	
	public override void OnSelect (BaseEventData eventData)
	{
		if (IsHighlighted(eventData)) return;
		if (!interactable) return;
		
		base.OnSelect (eventData);
		RectTransformCache.localScale = new Vector3(1.1f, 1.1f, 1f);
	}
	
	public override void OnDeselect()
	{
		base.OnDeselect();
		
        if (RectTransformCache)
        {
		    RectTransformCache.localScale = new Vector3(1f, 1f, 1f);
        }
	}
	
	public override void OnSubmit(BaseEventData eventData)
	{
		if (!interactable) return;
		
		WGUI.PlaySound(submitAudioName);
		submitCallback.Invoke(eventData);
	}
	
	/// <summary>
	/// A pointer press submits at once without playing submitAudioName, unlike OnSubmit.
	/// </summary>
	public override void OnPointerDown(PointerEventData eventData) 
	{
		if (!interactable) return;
		
		submitCallback.Invoke(eventData);
	}
}
