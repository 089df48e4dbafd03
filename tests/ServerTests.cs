/*
 * J10: the game's server calls through the school server stand-in (started here on a free loopback port):
 * gate and enter fill the addresses and the account, the proxy's shop and purchase calls update
 * AccountManager behind the connect notice, and the restoration popup restores a paid purchase;
 * then the rules they rest on: server error code, result code, offline, and the sale period; and
 * CostumeManager's render cache of the worn costumes; the add-contents pages (store, selection, Cancel).
 */
using System;
using HTTP;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

/// <summary>
/// Drives the game's network layer against a SchoolServer on a loopback port, and checks the
/// results in AccountManager, in the popups from PopupManager and in UI items fed from the
/// account's shop list. Serve resets the stage, the global objects and the account before each
/// server test, so state from one test does not reach the next. Requests go out either through
/// WebClient directly or through the WebClientProxy coroutines. Run and Host then pump frames until
/// the callbacks arrive. The later tests wire components by hand, setting fields before activating
/// objects, and check the costume render cache, crash reporting and the add-contents lobby pages.
/// </summary>
public class ServerTests
{
	/// <summary>
	/// Resets the stage, creates Global and clears the account before starting the server, then
	/// points the gate URL, school URL and year at it so requests in the test reach it; callers
	/// dispose it through using.
	/// </summary>
	internal static SchoolServer Serve()
	{
		Stage.Fresh();
		Global.Create();
		AccountManager.Instance.Reset();
		SchoolServer server = new SchoolServer();
		WebClient.GATE_URL = server.Url;
		WebClient.SCHOOR_URL = server.Url;
		WebClient.SCHOOR_YEAR = server.Year;
		return server;
	}

	// Runs a proxy call's coroutine until its callback; null when it never calls back.
	static bool? Run(Action<Action<bool>> call)
	{
		bool? result = null;
		// The lambda captures result, so the value the proxy passes back becomes visible to the
		// Until condition.
		call(r => result = r);
		// Host.Until pumps frames until result is set or the limit of 10 passes; its own return is
		// ignored, so a timeout comes back as null rather than failing here.
		Host.Until(() => result.HasValue, 10);
		return result;
	}

	/// <summary>
	/// The assertions read an alert's text through this after the code under test has shown it, so
	/// they rely on Generate returning that same filled-in alert.
	/// </summary>
	static UIPopupAlert Alert() { return Singleton<PopupManager>.Instance.Generate<UIPopupAlert>(); }

	[Fact]
	public void GateShopAndPaidPurchaseUpdateTheAccount()
	{
		using (SchoolServer server = Serve())
		{
			// OpenGate reads this event's end timestamp, in milliseconds, into EventList[0].et,
			// which the assertion below compares as a DateTime.
			server.Events.Add(new SchoolServer.SchoolEvent { Id = 1, IconId = "event_01", RefValue = "costume_pack_01", EndTs = 1800000000000 });
			// Clearing the school URL shows that OpenGate fills it from the gate reply rather than
			// keeping the value Serve set.
			WebClient.SCHOOR_URL = null;
			Assert.True(WebClient.OpenGate());
			Assert.Equal(server.Url, WebClient.SCHOOR_URL);
			Assert.Equal(server.Year, WebClient.SCHOOR_YEAR);
			Assert.Equal(server.AssetVersion, WebClient.ASSET_VERSION);
			// CS_URL is expected to be the school URL with /cs appended.
			Assert.Equal(server.Url + "/cs", WebClient.CS_URL);
			Assert.Equal(new DateTime(2027, 1, 15, 8, 0, 0), AccountManager.Instance.EventList[0].et);

			bool? shown = null;
			WebClientProxy.Instance.RequestSchoolShop(r => shown = r);
			// The notice is fetched while the shop request is still pending, so it must be active
			// now and hidden once the callback has run.
			UIPopupServerConnectNotice notice = Singleton<PopupManager>.Instance.Generate<UIPopupServerConnectNotice>();
			Assert.True(notice.gameObject.activeSelf);
			Assert.Equal("Connecting to the shop...", notice.uiTextNotice.text);
			Assert.True(Host.Until(() => shown.HasValue, 10));
			Assert.True(shown.Value);
			Assert.False(notice.gameObject.activeSelf);
			// Assert.Single checks that the list has exactly one entry and returns it for the
			// purchase steps.
			AccountManager.ShopData shop = Assert.Single(AccountManager.Instance.ShopDataList);
			Assert.Equal("Uniform", shop.marketData.Name);

			Prepurchase prepurchase = default(Prepurchase);
			WebClientProxy.Instance.RequestSchoolPrepurchase(shop.product, (r, p) => prepurchase = p);
			// The wait polls payload, which stays null until the callback stores the prepurchase.
			Host.Until(() => prepurchase.payload != null, 10);
			Assert.NotEmpty(prepurchase.payload);

			// Marking the pack as paid on the server lets the end-purchase call succeed; the error
			// test shows the same call failing with an unpaid alert when it is not marked.
			server.Paid.Add("costume_pack_01");
			Assert.True(Run(cb => WebClientProxy.Instance.RequestSchoolEndPurchase(prepurchase.productID, "receipt", cb)));
			// Ending the purchase does not grant costume 101 by itself; the costume appears only
			// after the dressroom request refreshes the account.
			Assert.False(AccountManager.Instance.HasCostume(101));
			Assert.True(Run(cb => WebClientProxy.Instance.RequestSchoolDressroom(cb)));
			Assert.True(AccountManager.Instance.HasCostume(101));
		}
	}

	[Fact]
	public void RestorationPopupRestoresOnlyPaidPurchases()
	{
		using (SchoolServer server = Serve())
		{
			UIPopupRestoration popup = Singleton<PopupManager>.Instance.Generate<UIPopupRestoration>();
			popup.Show();
			// The back button leaves the popup open while a restoration is in progress.
			popup.ClosePopupForBackButton();
			Assert.True(popup.gameObject.activeSelf);
			// The history is fed in pieces between start and end markers; with the pack not yet
			// paid on the server, the popup closes and alerts that there is nothing to restore.
			foreach (string chunk in new[] { "start", "{\"res\":0,\"errCode\":0,", "\"purchasedRes\":\"costume_pack_01\"}", "end" })
				popup.OnPurchaseHistoryReseult(chunk);
			// A few frames let the popup's follow-up work run before its state is checked.
			Host.Frames(3);
			Assert.False(popup.gameObject.activeSelf);
			Assert.Equal("nothing to restore", Alert().Variable.V_Text_Text_Content.text);

			server.Paid.Add("costume_pack_01");
			popup.Show();
			// With the pack now paid, the same history given whole restores it and makes the
			// confirm button interactable.
			popup.OnPurchaseHistoryResultComplete("{\"res\":0,\"errCode\":0,\"purchasedRes\":\"costume_pack_01\"}");
			Host.Frames(3);
			Assert.Equal("Your purchases have been restored.", popup.uiTextMessage.text);
			Assert.True(popup.uiButtonConfirm.GetComponent<CanvasGroup>().interactable);

			// A nonzero res closes the popup and puts errCode in parentheses at the end of the
			// alert, so errCode 7 gives "The purchase was cancelled.(7)".
			popup.OnPurchaseHistoryResultComplete("{\"res\":1,\"errCode\":7}");
			Assert.False(popup.gameObject.activeSelf);
			Assert.Equal("The purchase was cancelled.(7)", Alert().Variable.V_Text_Text_Content.text);
		}
	}

	[Fact]
	public void ErrorsResultCodesAndOfflineEndInPopups()
	{
		using (SchoolServer server = Serve())
		{
			WDResponseSchoolShop shop;
			// Res is the result code in the server's reply; with 5, WebClient.Request returns
			// false, leaves the response without products and alerts "result 5".
			server.Res = 5;
			Assert.False(WebClient.Request(new WDRequestSchoolShop(WebClient.SCHOOR_URL), out shop));
			Assert.Null(shop.ShopProducts);
			Assert.Equal("result 5", Alert().Variable.V_Text_Text_Content.text);

			server.Res = 0;
			// With res back at 0, ending a purchase of a pack the server has not marked as paid
			// fails with an unpaid alert.
			Assert.False(Run(cb => WebClientProxy.Instance.RequestSchoolEndPurchase("costume_pack_01", "receipt", cb)));
			Assert.Equal("unpaid", Alert().Variable.V_Text_Text_Content.text);

			// A server error code is separate from res: it is copied into the response and into
			// the alert, and confirming that alert loads the DownloadAssetbundles scene.
			server.ErrorCode = 10001;
			Assert.False(WebClient.Request(new WDRequestSchoolShop(WebClient.SCHOOR_URL), out shop));
			Assert.Equal(10001, shop.ErrorCode);
			Assert.Equal("server error 10001", Alert().Variable.V_Text_Text_Content.text);
			Alert().OnClickPositive();
			// One frame lets the scene load started by the positive button run before isLoaded is
			// checked.
			Host.Frame();
			Assert.True(Scenes.GetSceneByName("DownloadAssetbundles").isLoaded);

			// The call count is taken so the offline request can be shown to reach the server zero
			// times.
			int calls = server.Calls.Count;
			// The variable makes reachability report NotReachable; the finally clears it so later
			// tests stay online even if the assertion fails.
			Environment.SetEnvironmentVariable("STANDIN_INTERNET_REACHABILITY", "NotReachable");
			// Offline, the proxy never calls back, so Run returns null, and the network state
			// alert is shown instead of a request being sent.
			try { Assert.Null(Run(cb => WebClientProxy.Instance.RequestSchoolShop(cb))); }
			finally { Environment.SetEnvironmentVariable("STANDIN_INTERNET_REACHABILITY", null); }
			Assert.Equal(calls, server.Calls.Count);
			Assert.Equal(DefaultStringManager.Instance.GetString("NETWORK_STATE_ALERT"), Alert().Variable.V_Text_Text_Content.text);
		}
	}

	[Fact]
	public void ShopItemShowsTheEndOfALimitedSale()
	{
		using (SchoolServer server = Serve())
		{
			// EndTs is in milliseconds; a nonzero value makes the item show when the sale ends and
			// show its limited mark when selected.
			server.Products[0].EndTs = 1804204800000;    // 03/05/2027
			Assert.True(Run(cb => WebClientProxy.Instance.RequestSchoolShop(cb)));
			// The item's text fields and mark are wired by hand before SetData writes into them.
			UIShopListItem item = new GameObject("Item").AddComponent<UIShopListItem>();
			item.uiText = item.gameObject.AddComponent<Text>();
			item.uiTextPeriod = new GameObject("Period").AddComponent<Text>();
			item.limitedMark = new GameObject("Limited");
			item.SetData(AccountManager.Instance.ShopDataList[0]);
			Assert.Equal("On sale until 3/5/2027", item.uiTextPeriod.text);
			item.OnSelect(true);
			Assert.True(item.limitedMark.activeSelf);

			// An EndTs of 0 means the sale has no end, so the period reads just "On sale" and
			// selecting the item leaves the limited mark hidden.
			server.Products[0].EndTs = 0;
			// The shop is fetched again so the account's list carries the changed product.
			Assert.True(Run(cb => WebClientProxy.Instance.RequestSchoolShop(cb)));
			item.SetData(AccountManager.Instance.ShopDataList[0]);
			Assert.Equal("On sale", item.uiTextPeriod.text);
			item.OnSelect(true);
			Assert.False(item.limitedMark.activeSelf);
		}
	}

	[Fact]
	public void RankRewardButtonUnlocksItsCostumeInTheList()
	{
		// No server is needed here, so only the stage, Global and the account are reset.
		Stage.Fresh();
		Global.Create();
		AccountManager.Instance.Reset();
		CostumeListItem item = new GameObject("Costume").AddComponent<CostumeListItem>();
		item.rawImageCostume = item.gameObject.AddComponent<RawImage>();
		item.imageLock = new GameObject("Lock").AddComponent<Image>();
		item.imageWear = new GameObject("Wear").AddComponent<Image>();
		item.textCostumeName = new GameObject("Name").AddComponent<Text>();
		item.SetData(Global.costumeDataManager.GetCostumeData(202));
		// Costume 202 starts locked, and its thumbnail texture is named after the costume id.
		Assert.True(item.imageLock.enabled);
		Assert.Equal("icon_costume_202_Thumbnail", item.rawImageCostume.texture.name);

		GameObject go = new GameObject("Reward");
		// The link button is built inactive and activated once its fields are set, so the code
		// that runs on activation finds the text fields it fills.
		go.SetActive(false);
		UIConstumeLinkButton link = go.AddComponent<UIConstumeLinkButton>();
		link.collectionReward = CollectionReward.CollectionSungA;
		link.uiRawImage = go.AddComponent<RawImage>();
		link.uiTextCharacterName = new GameObject("Character").AddComponent<Text>();
		link.uiTextCostumeName = new GameObject("Costume").AddComponent<Text>();
		go.SetActive(true);
		Assert.EndsWith("Reward", link.uiTextCostumeName.text);

		// Clicking the link changes the account; the list item shows the unlock only after
		// UpdateData reads the account again, and collection 6 then counts as complete.
		link.OnClick();
		item.UpdateData();
		Assert.False(item.imageLock.enabled);
		Assert.True(AccountManager.Instance.CollectionRank.CheckCollectionComplete(6));
	}

	[Fact]
	public void CrashReportsGoToTheCollectionServer()
	{
		using (SchoolServer server = Serve())
		{
			// Crash reports are pointed at the same local server.
			Crashes.REPORTER_URL = server.Url;
			// Host.CrashReport queues a report in CrashReport.reports, which the Crashes component
			// sends during OnGUI.
			Host.CrashReport("NullReferenceException at Update");
			new GameObject("Crashes").AddComponent<Crashes>().SendMessage("OnGUI");
			Assert.Empty(CrashReport.reports); // sent once, not again on the next GUI pass
			// The report arrives off the test thread, so the check locks the server while reading
			// its list and spins for up to 5000 ms.
			Assert.True(System.Threading.SpinWait.SpinUntil(() => { lock (server) return server.CrashReports.Count > 0; }, 5000));
			// The report body carries the message after a "log:" prefix.
			Assert.Contains("log:NullReferenceException at Update", server.CrashReports[0]);
		}
	}

	[Fact]
	public void RenderCacheKeepsTheWornBundleCostumesAndDropsTheRest()
	{
		Stage.Fresh();
		Global.Create();
		var heeMin = AccountManager.Character.LeeHeeMin;
		CostumeManager costumes = Singleton<CostumeManager>.Instance;
		// Wearing 403 and calling Arrangement caches its render info in two forms, one with a bag
		// and one without.
		AccountManager.Instance.ClothCostume(heeMin, 403);
		costumes.Arrangement();
		// The two getters return those forms, and here it is the no-bag entry that has haveBag
		// set.
		Assert.False(costumes.GetRenderInfo(heeMin, 403).haveBag);
		Assert.True(costumes.GetRenderInfoNobag(heeMin, 403).haveBag, "LeeHeeMin's no-bag twin");
		Assert.False(costumes.CheckCostume(heeMin, 400), "a costume without a bundle is not cached");

		// After the character switches to 400, Arrangement drops 403 because it is no longer worn.
		AccountManager.Instance.ClothCostume(heeMin, 400);
		costumes.Arrangement();
		Assert.False(costumes.CheckCostume(heeMin, 403));

		// What a cached costume keeps of each renderer: mesh, material, bone and root bone names, bounds.
		SkinnedMeshRenderer skin = new GameObject("Skirt").AddComponent<SkinnedMeshRenderer>();
		skin.sharedMesh = new Mesh();
		skin.rootBone = new GameObject("Hips").transform;
		skin.bones = new[] { skin.rootBone, new GameObject("Spine").transform };
		// The method is called directly with one renderer; it keeps the mesh by reference and the
		// bones by name, with the root bone in a separate list.
		CostumeRenderInfo info = costumes.CreateCostumeRenderInfo(new[] { skin }, 403, false);
		Assert.Same(skin.sharedMesh, info.meshes[0]);
		Assert.Equal("Hips", info.rootBones[0]);
		Assert.Equal(new[] { "Hips", "Spine" }, info.bones[0]);
	}

	[Fact]
	public void AddContentsPagesOpenTheStoreSelectAnEntryAndFadeBackOnCancel()
	{
		// Builds a lobby and a two-row menu group, then attaches the add-contents page to the
		// group.
		LobbyBehaviour lobby = LobbyTests.Lobby();
		MenuListGroup group = WidgetTests.Rows(2);
		LobbyAddContentsBehaviour page = group.gameObject.AddComponent<LobbyAddContentsBehaviour>();
		page.lobby = lobby;
		page.menuListGroup = group;
		group.gameObject.SetActive(true);
		// Once the page is active, its second row is hidden.
		Assert.False(group.selectAbles[1].gameObject.activeSelf);
		// The page is made current so that the cancel below can be checked by the lobby becoming
		// current again.
		LobbyBehaviour.CurrentPage = page;
		// Opening the store shows the overlay store for the running app's id.
		page.OnOpenStore();
		Assert.Equal(Steamworks.SteamUtils.GetAppID(), Steamworks.SteamFriends.StandInLastOverlayStore);
		group.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.Same(lobby, LobbyBehaviour.CurrentPage);
		// The wait lets the page's fade finish before the shop page is built.
		Host.Seconds(1.5f);

		GameObject go = new GameObject("Shop", typeof(RectTransform));
		// The shop is built inactive so its fields are all set before it activates.
		go.SetActive(false);
		LobbyAddContentsShopBehaviour shop = go.AddComponent<LobbyAddContentsShopBehaviour>();
		shop.addContentsMenu = LobbyTests.Fader("Menu");
		// The menu starts fully transparent, so a fade-in can be seen on cancel.
		shop.addContentsMenu.SetAlpha(0f);
		shop.fader = LobbyTests.Fader("Fader", go.transform);
		shop.wButton = WidgetTests.UI<Button>("Back", go.transform);
		Button hidden = WidgetTests.UI<Button>("Hidden", go.transform), first = WidgetTests.UI<Button>("First", go.transform);
		hidden.gameObject.SetActive(false);
		// The first selectable is hidden, so the page skips it and uses the next active entry.
		shop.firstSelectables = new Selectable[] { hidden, first };
		go.SetActive(true);
		// With nothing selected, the Down input selects the first active entry and marks the event
		// as handled.
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
		InputEventMessage down = new InputEventMessage { type = InputEventType.Down };
		go.SendMessage("OnInputEvent", down);
		Assert.True(down.proceed);
		Assert.Same(first.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		// After 0.6 seconds the selection has moved on to the back button.
		Host.Seconds(0.6f);
		Assert.Same(shop.wButton.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		// Cancel fades this page out and fades the add-contents menu back in.
		go.SendMessage("OnInputEvent", new InputEventMessage { type = InputEventType.Cancel });
		Assert.Equal(WCanvasGroupCrossFader.State.FadeOut, shop.fader.state);
		Assert.Equal(WCanvasGroupCrossFader.State.FadeIn, shop.addContentsMenu.state);
	}
}
