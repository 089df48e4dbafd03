/*
 * Pages through tutorial entries with left and right buttons, showing each entry's title, text and
 * an image built from a loaded texture. current runs from 0 to maxTutorialCount inclusive and maps
 * to tutorial id current + 1, so the default of 16 gives ids 1 to 17. Each page change destroys
 * the previous runtime sprite before making a new one, and disabling the panel destroys the last
 * one and unloads unused assets.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryTutorialBehaviour : MonoBehaviour
{
	public InventoryBehaviour inventory;
	
	public Text title;
	public Text description;
	public Image image;
	
	public Button leftButton;
	public Button rightButton;

	public int maxTutorialCount = 16;
	private int minTutorialCount = 0;

	private int current = 0;
	
	void OnEnable()
	{
		Global.soundManager.PlayAudioUI("inventory_diary_open");
		
		UpdateTutorial();
		
		rightButton.Select();
	}
	
	void OnDisable()
	{
		if (image != null) {
			if (image.sprite != null) {
				DestroyImmediate(image.sprite);
			}
			image.sprite = null;
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	public void OnClickLeftButton ()
	{
		// On the first page Max keeps next equal to current, so the click returns with no sound;
		// for example current 0 gives next 0.
		int next = Mathf.Max(current - 1, minTutorialCount);
		
		if (next == current) return;
		
		Global.soundManager.PlayAudioUI("button_click1");
		
		current = next;
		
		UpdateTutorial();
	}
	
	public void OnClickRightButton ()
	{
		// Example: current 16 with a maximum of 16 gives next 16, so nothing plays and nothing
		// changes.
		int next = Mathf.Min(current + 1, maxTutorialCount);
		
		if (next == current) return;
		
		Global.soundManager.PlayAudioUI("button_click1");
		
		current = next;
		
		UpdateTutorial();
	}
	
	void UpdateTutorial()
	{
		if (title != null) {
			title.text = string.Empty;
		}
		if (description != null) {
			description.text = string.Empty;
		}
		if (image != null) {
			if (image.sprite != null) {
				DestroyImmediate(image.sprite);
			}
			image.sprite = null;
		}
		
		if (leftButton != null) {
			leftButton.interactable = current > minTutorialCount ? true : false;
		}
		if (rightButton != null) {
			rightButton.interactable = current < maxTutorialCount ? true : false;
		}
		
		int tutorialId = current + 1;
		
		TutorialInfo info = Global.tutorialManager.GetTutorialInfo(tutorialId);
		
		// With no info for the id the page stays blank, but the buttons already match the
		// position.
		if (info == null) {
			return;
		}
		
		if (title != null) {
			title.text = info.title;
		}
		if (description != null) {
			description.text = info.desc.Replace ("<br>", "\n");
		}
		
		Texture2D texture = ResourceLoader.Instance.Load<Texture2D>("tutorial.unity3d", info.image);
		if (texture == null) return;
		
		Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
		image.sprite = sprite;
	}
}
