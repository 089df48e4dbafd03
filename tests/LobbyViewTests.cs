/*
 * J18: the collection views showing the account's records (ending percent and puzzle, ghost list
 * entry, rank card); J19: the FAQ popup and web view through the WebViewObject stand-in, the
 * provision panels and the download popup.
 */
using UnityEngine;
using UnityEngine.UI;
using StandIn;
using Xunit;

/// <summary>
/// Two facts that wire lobby UI components by hand, switch them on and off, step frames or time
/// through Host, and assert on the widgets they fill.
/// </summary>
public class LobbyViewTests
{
	static T UI<T>(string name, Transform parent = null) where T : Component { return WidgetTests.UI<T>(name, parent); }

	/// <summary>
	/// Builds a UIImageNumbers whose three digit Images, D0 to D2, are its children; the checks
	/// read imageNumbers[0], which for a value of 3 carries the sprite named "3".
	/// </summary>
	static UIImageNumbers Numbers(Transform parent)
	{
		UIImageNumbers numbers = UI<UIImageNumbers>("Numbers", parent);
		numbers.imageNumbers = new[] { UI<Image>("D0", numbers.transform), UI<Image>("D1", numbers.transform), UI<Image>("D2", numbers.transform) };
		return numbers;
	}

	[Fact]
	public void CollectionViewsShowTheAccountsRecords()
	{
		Stage.Fresh();
		Global.Create();
		AccountManager account = AccountManager.Instance;
		// Reset clears the account before ending 3 and rank 8 are recorded; Hard is the difficulty
		// the puzzle check relies on, where ending 3 owns the block named PuzzleBlock34.
		account.Reset();
		Global.playerInfo.difficulty = LevelofDifficulty.Hard;
		account.CollectionEnding.SetCollectEnding(3);
		account.CollectionRank.CollectionRank(8);

		// Percent counts up to the value and stops there; 100 swaps the effect.
		UIEndingCollectionPercent percent = UI<UIEndingCollectionPercent>("Percent");
		percent.uiImageNumbers = Numbers(percent.transform);
		percent.gaugeImage = UI<Image>("Gauge", percent.transform);
		percent.effect0 = new GameObject("Effect0");
		percent.effect1 = new GameObject("Effect1");
		// SetPercent starts a count-up instead of setting the gauge, so fillAmount is still 0
		// right after the call; after one simulated second it rests at 3/100 = 0.03 and the
		// counter at 3, not beyond.
		percent.speed = 0.05f;
		percent.SetPercent(3);
		Assert.Equal(0f, percent.gaugeImage.fillAmount);
		Host.Seconds(1f);
		Assert.Equal(0.03f, percent.gaugeImage.fillAmount, 3);
		Assert.Equal(3, percent.uiImageNumbers.value);
		Assert.Equal("3", percent.uiImageNumbers.imageNumbers[0].sprite.name);
		Assert.True(percent.effect0.activeSelf);
		// Unlike the gauge, the swap at 100 is checked without advancing time: effect0 goes off
		// and effect1 on within the call.
		percent.SetPercent(100);
		Assert.False(percent.effect0.activeSelf);
		Assert.True(percent.effect1.activeSelf);

		// Puzzle: the owned piece (ending 3 on Hard) shows; disabling hides it again.
		GameObject go = new GameObject("Puzzle", typeof(RectTransform));
		// The object stays inactive while its fields are assigned, so the enable below, which
		// already fills the counter, finds every reference set.
		go.SetActive(false);
		go.AddComponent<Canvas>();
		UIEndingCollectionPuzzle puzzle = go.AddComponent<UIEndingCollectionPuzzle>();
		puzzle.puzzlePanelRectTransform = UI<RectTransform>("Panel", go.transform);
		CanvasGroup blocks = UI<CanvasGroup>("Blocks", puzzle.puzzlePanelRectTransform);
		blocks.gameObject.AddComponent<Animator>();
		// Forty blocks named PuzzleBlock plus ending 1 to 8 plus level 1 to 5 all start hidden, so
		// only what EnablePuzzle turns on is visible.
		for (int ending = 1; ending <= 8; ending++)
			for (int level = 1; level <= 5; level++)
				UI<Animator>("PuzzleBlock" + ending + level, blocks.transform).gameObject.SetActive(false);
		puzzle.imageOrigin = UI<Image>("Origin", go.transform);
		puzzle.imagePuzzleBG = UI<Image>("BG", go.transform);
		puzzle.uiImageNumbers = Numbers(go.transform);
		go.SetActive(true);
		Assert.Equal(account.CollectionEnding.GetAllCollectEdingPercent(), puzzle.uiImageNumbers.value);
		puzzle.EnablePuzzle();
		Transform owned = blocks.transform.Find("PuzzleBlock34");
		Assert.True(owned.gameObject.activeSelf);
		// PuzzleBlock33 is ending 3 at another level; it stays hidden, so only the exact owned
		// piece is revealed.
		Assert.False(blocks.transform.Find("PuzzleBlock33").gameObject.activeSelf);
		Assert.Equal(1f, blocks.alpha);
		go.SetActive(false);
		Assert.False(owned.gameObject.activeSelf);

		// Ghost entry: a met ghost with its story shows name and portrait; one never met nor read is locked and ignores Select.
		GhostListItem item = UI<GhostListItem>("Ghost");
		item.ghostImage = UI<Image>("Image", item.transform);
		item.ghostNameText = UI<Text>("Name", item.transform);
		item.backgroundImage = UI<Image>("Background", item.transform);
		// fadeDuration 0 makes the disabled tint land on the background's canvas renderer at once,
		// so the red check after Select needs no frames.
		item.color = ColorBlock.defaultColorBlock;
		item.color.disabledColor = Color.red;
		item.color.fadeDuration = 0f;
		CollectionGhostData ghost = account.CollectionGhost.GetData(1);
		// With both flags true the item unlocks, its name comes from the string table (the
		// NotEqual shows the key itself is not displayed), and ghost 1 maps to the sprite
		// ghost_01.
		item.SetData(new GhostCollectionData(ghost, true, true));
		Assert.False(item.IsLock());
		Assert.Equal(Global.stringManager.GetString("GHOST_NAME_1"), item.ghostNameText.text);
		Assert.NotEqual("GHOST_NAME_1", item.ghostNameText.text);
		Assert.Equal("ghost_01", item.ghostImage.sprite.name);
		// With both flags false the item locks; Select on a locked item changes nothing: portrait
		// off, empty name, background in the disabled red.
		item.SetData(new GhostCollectionData(ghost, false, false));
		item.Select();
		Assert.True(item.IsLock());
		Assert.False(item.ghostImage.enabled);
		Assert.Equal(string.Empty, item.ghostNameText.text);
		Assert.Equal(Color.red, item.backgroundImage.canvasRenderer.GetColor());

		// Rank card: a completed rank lights on enable and dims on disable.
		GameObject card = new GameObject("8", typeof(RectTransform));
		card.SetActive(false);
		UILobbyRankCardVariable v = card.AddComponent<UILobbyRankCardVariable>();
		v.V_Animator_Card = card.AddComponent<Animator>();
		v.V_Image_Rank = UI<Image>("Rank", card.transform);
		v.V_Image_Plus = UI<Image>("Plus", card.transform);
		v.V_Image_PTCard1 = UI<Image>("PTCard1", card.transform);
		v.V_RectTransform_Card = card.GetComponent<RectTransform>();
		v.V_RectTransform_Effect = UI<RectTransform>("Effect", card.transform);
		UIConstumeLinkButton link = v.V_UIConstumeLinkButton = UI<UIConstumeLinkButton>("Link", card.transform);
		link.collectionReward = CollectionReward.CollectionSoYoung;
		link.uiRawImage = link.gameObject.AddComponent<RawImage>();
		link.uiTextCharacterName = UI<Text>("Character", link.transform);
		link.uiTextCostumeName = UI<Text>("Costume", link.transform);
		link.NoImageButton = false;
		link.uiImageUnlock = new GameObject("Unlock");
		link.uiImageLock = new GameObject("Lock");
		UILobbyRankCard rank = card.AddComponent<UILobbyRankCard>();
		rank.effectPrefab = new GameObject("EffectPrefab");
		card.SetActive(true);
		Assert.Equal(Color.white, v.V_Image_Rank.color);
		Assert.True(v.V_Image_PTCard1.gameObject.activeSelf);
		Assert.True(link.uiImageUnlock.activeSelf);
		// Disabling reverses the lit state: the rank image dims to (0.2, 0.2, 0.2, 1), and PTCard1
		// and the unlock mark go off.
		card.SetActive(false);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), v.V_Image_Rank.color);
		Assert.False(v.V_Image_PTCard1.gameObject.activeSelf);
		Assert.False(link.uiImageUnlock.activeSelf);
	}

	[Fact]
	public void WebViewsLoadAFrameAfterShowingAndTheDownloadPopupSwapsItsButtons()
	{
		Stage.Fresh();
		Global.Create();
		int closes = 0;
		// Every POPUP_CLOSE raised below bumps closes, so the counts 1, 2 and 3 trace the FAQ
		// close, the positive click and the cancel input in that order.
		EventDispatcher.AddEventListener("POPUP_CLOSE", e => closes++);

		// FAQ popup: the address loads one frame after Show; its close button closes and hides the view.
		UIPopupFAQ faq = PopupManager.Instance.Generate<UIPopupFAQ>();
		WebViewObject web = faq.webviewObject;
		GameObject go = faq.gameObject;
		Assert.True(web.IsInitialized);
		// SetURL returns the popup so Show chains; the address is not applied during Show, so the
		// view stays hidden until one frame runs.
		faq.SetURL("http://127.0.0.1/faq").Show();
		Assert.False(web.GetVisibility());
		Host.Frame();
		Assert.Equal("http://127.0.0.1/faq", web.Url);
		Assert.True(web.GetVisibility());
		// The close button both raises POPUP_CLOSE and deactivates the popup, and the web view is
		// hidden with it.
		faq.uiButtonClose.onClick.Invoke();
		Assert.Equal(1, closes);
		Assert.False(go.activeSelf);
		Assert.False(web.GetVisibility());

		// Web view panel: the address set before the frame is loaded; disabling hides it.
		GameObject panel = new GameObject("Web", typeof(RectTransform));
		// Inactive while WebViewObject, UIWebView and the LT and RB corners are added, so
		// UIWebView is enabled only once its corners exist.
		panel.SetActive(false);
		WebViewObject panelWeb = panel.AddComponent<WebViewObject>();
		UIWebView view = panel.AddComponent<UIWebView>();
		view.positionLT = UI<RectTransform>("LT", panel.transform);
		view.positionRB = UI<RectTransform>("RB", panel.transform);
		panel.SetActive(true);
		view.LoadURL("http://127.0.0.1/notice");
		Host.Frame();
		Assert.Equal("http://127.0.0.1/notice", panelWeb.Url);
		Assert.True(panelWeb.GetVisibility());
		panel.SetActive(false);
		Assert.False(panelWeb.GetVisibility());

		// Provision: both sides come back a frame after enabling and hide on disable.
		UIProvision provision = UI<UIProvision>("Provision");
		provision.leftRectTransform = UI<RectTransform>("Left", provision.transform);
		provision.rightRectTransform = UI<RectTransform>("Right", provision.transform);
		// Disabling hides the sides; only the left is checked here, and both return one frame
		// after re-enabling.
		provision.gameObject.SetActive(false);
		Assert.False(provision.leftRectTransform.gameObject.activeSelf);
		provision.gameObject.SetActive(true);
		Host.Frame();
		Assert.True(provision.leftRectTransform.gameObject.activeSelf && provision.rightRectTransform.gameObject.activeSelf);

		// Download popup: only the negative button until a successful end; back runs the negative callback.
		UIPopupDownLoad download = PopupManager.Instance.Generate<UIPopupDownLoad>();
		UIPopupDownLoadVariable dv = download.GetComponent<UIPopupDownLoadVariable>();
		GameObject dl = download.gameObject;
		int positive = 0, negative = 0;
		// The setters return the popup so they chain; straight after Show only the negative button
		// is active.
		download.SetTitle("Voice").SetPositiveListener(() => positive++).SetNegativeListener(() => negative++).Show();
		Assert.False(dv.V_Positive.gameObject.activeSelf);
		Assert.True(dv.V_negative.gameObject.activeSelf);
		download.OnStartDownload();
		download.OnDownLoadProgress("sound0", 1, 2, 0.5f);
		Assert.Equal(new Vector2(640f, 3f), dv.V_Image_front.sizeDelta);
		// A failed end leaves the buttons as they were; only a successful end swaps to the
		// positive button and the completion message.
		download.OnEndDownload(false);
		Assert.False(dv.V_Positive.gameObject.activeSelf);
		download.OnEndDownload(true);
		Assert.True(dv.V_Positive.gameObject.activeSelf);
		Assert.False(dv.V_negative.gameObject.activeSelf);
		Assert.Equal(Global.stringManager.GetString("UI_POPUP_DOWNLOAD_COMPLETE"), dv.V_message.text);
		// The positive click runs its listener once, raises the second POPUP_CLOSE and deactivates
		// the popup.
		dv.V_Positive.onClick.Invoke();
		Assert.Equal(1, positive);
		Assert.Equal(2, closes);
		Assert.False(dl.activeSelf);

		// The same popup is shown again; a Cancel input event sent through SendMessage runs the
		// negative listener and closes it a third time.
		download.Show();
		dl.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.Equal(1, negative);
		Assert.Equal(3, closes);
		Assert.False(dl.activeSelf);
	}
}
