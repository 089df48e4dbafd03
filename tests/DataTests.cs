/*
 * J3: the data managers load their tables and a language change (Global.LoadDataFiles) reloads
 * every one of them, each language holding the same keys; every string key and sound the code
 * names by a literal is shipped. J4: ResourceLoader and AssetBundleManager load, unload and clear
 * bundles and load a scene from its bundle. Then the rules they rest on: unknown ids, {ITEM:n}/{STR:k}
 * expansion, a missing bundle or asset, a bundle loaded again after unloading, the bundle crypto.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Scenes = UnityEngine.SceneManagement.SceneManager;
using Xunit;

/// <summary>
/// The tests load the data tables and bundles through Global.Create, then switch languages, scan
/// the source for literal keys and exercise the loader.
/// </summary>
public class DataTests
{
	/// <summary>
	/// Runs a coroutine on the ResourceLoader and blocks until it has finished, through Host.Until
	/// with a limit of 120; the assertion fails the test if the routine never completes.
	/// </summary>
	static void Run(IEnumerator routine)
	{
		bool done = false;
		ResourceLoader.Instance.StartCoroutine(Then(routine, () => done = true));
		Assert.True(Host.Until(() => done, 120));
	}

	/// <summary>
	/// Yielding the inner routine makes Unity run it to its end before end is called, so the done
	/// flag marks completion rather than the first yield.
	/// </summary>
	static IEnumerator Then(IEnumerator routine, System.Action end)
	{
		yield return routine;
		end();
	}

	/// <summary>
	/// Checks by bundle name among all currently loaded AssetBundles.
	/// </summary>
	static bool Loaded(string bundle)
	{
		return AssetBundle.GetAllLoadedAssetBundles().Any(b => b.name == bundle);
	}

	[Fact]
	public void LanguageChangeReloadsEveryTable()
	{
		Stage.Fresh();
		Global.Create();
		// The English baseline is read before the language is switched.
		Assert.Equal("Bandage", Global.itemManager.GetItemInfo(30000).name);

		Global.config.language = (int)Language.French;
		// LoadDataFiles reloads every table for the configured language, and each check below
		// expects its French "[FR]" prefix.
		Global.LoadDataFiles();
		Assert.Equal("[FR] Yes", Global.stringManager.GetString("STR_YES"));
		Assert.Equal("[FR] Is anyone there?", Global.stringManager.GetString("SUB_0001"));
		Assert.Equal("[FR] Bandage", Global.itemManager.GetItemInfo(30000).name);
		Assert.StartsWith("[FR]", Global.mailManager.GetMailInfo(1).desc);
		Assert.StartsWith("[FR]", Global.documentManager.docsInfos[1].title);
		Assert.StartsWith("[FR] Keyboard", Global.tutorialManager.GetTutorialInfo(117).desc);
		Assert.StartsWith("[FR]", Global.marketDataManager.GetData("costume_pack_01").Name);
		Assert.StartsWith("[FR]", Global.costumeDataManager.GetCostumeData(100).Name);
		Assert.StartsWith("[FR]", Global.eventDataManager.GetData("EVT_01").Desc);
		Assert.Equal("[FR] OK", DefaultStringManager.Instance.GetString("CONFIRM"));

		// The sorted French key set is the reference that every language in the loop has to match.
		string[] keys = Global.stringManager.strings.Keys.OrderBy(k => k).ToArray();
		// Runs from Korean up to but not including Max, reloading each time and checking for the
		// same keys, 17 tutorials with ids 1 to 17, and 7 costumes for YooMinJi.
		for (Language language = Language.Korean; language < Language.Max; language++)
		{
			Global.config.language = (int)language;
			Global.LoadDataFiles();
			Assert.Equal(keys, Global.stringManager.strings.Keys.OrderBy(k => k));
			Assert.Equal(17, Enumerable.Range(1, 17).Count(id => Global.tutorialManager.GetTutorialInfo(id) != null));
			Assert.Equal(7, Global.costumeDataManager.GetCostumeDataList(AccountManager.Character.YooMinJi).Count);
		}
	}

	/// <summary>
	/// CallerFilePath fills in this source file's path at compile time, so the src folder is found
	/// beside the tests folder wherever the repository sits.
	/// </summary>
	static string Here([CallerFilePath] string file = "") { return file; }

	// Every string key and sound name the code names by a literal is shipped: a missing row fails here.
	[Fact]
	public void EveryStringKeyAndSoundTheCodeNamesIsShipped()
	{
		Stage.Fresh();
		Global.Create();
		string src = Path.Combine(Path.GetDirectoryName(Here()), "..", "src");
		// Every .cs file under src, in any subfolder, is joined into one text for the regex scans.
		string code = string.Concat(Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
		// Matches stringManager.GetString("KEY") followed by ) or ;, or an argTextN = "KEY"
		// assignment; group 2 holds the key.
		foreach (Match m in Regex.Matches(code, @"(stringManager\.GetString\(|argText\d = )""(\w+)""[);]"))
			Assert.True(Global.stringManager.IsExistString(m.Groups[2].Value), m.Groups[2].Value);
		// For an unknown id, DefaultStringManager gives the id back (as the unknown-ids test
		// shows), so getting anything else proves the row exists.
		foreach (Match m in Regex.Matches(code, @"DefaultStringManager\.Instance\.GetString\(""(\w+)"""))
			Assert.NotEqual(m.Groups[1].Value, DefaultStringManager.Instance.GetString(m.Groups[1].Value));
		// Matches a PlayAudio-prefixed, PlaySound or PlayBGM call whose first argument is a string
		// literal, allowing whitespace before it.
		foreach (Match m in Regex.Matches(code, @"(PlayAudio\w*|PlaySound|PlayBGM)\(\s*""(\w+)"""))
		{
			Assert.True(Global.soundManager.PlayAudioBypass(m.Groups[2].Value), m.Groups[2].Value);
			// Each sound is stopped before the next name is checked.
			Global.soundManager.StopAll(false);
		}
	}

	[Fact]
	public void ResourceLoaderLoadsUnloadsClearsAndLoadsSceneFromBundle()
	{
		Stage.Fresh();
		Global.Create();
		ResourceLoader loader = ResourceLoader.Instance;
		Assert.True(loader.IsReady);
		// Global.Create is expected to have loaded these three bundles before anything asks for
		// them.
		Assert.True(Loaded("datas.unity3d") && Loaded("items.unity3d") && Loaded("sound0.unity3d"));
		Assert.NotNull(loader.Load<Strings>(ResourceLoader.ASSETBUNDLE.AT_DATAS, "Assets/Datas/StringsKR.asset"));

		AudioClip clip = null;
		Run(loader.LoadAsync<AudioClip>("sound0.unity3d", "start_game", c => clip = c));
		Assert.Equal("start_game", clip.name);
		Object any = null;
		// Loading the same asset again, this time as Object, is expected to give the very clip
		// loaded before.
		Run(loader.LoadAsync<Object>("sound0.unity3d", "start_game", o => any = o));
		Assert.Same(clip, any);

		// Unloading by the ASSETBUNDLE value drops the items bundle.
		loader.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_ITEMS);
		Assert.False(Loaded("items.unity3d"));

		// A bundle with a dependency (sound1) and two assets loaded keeps both through one unload, drops both at the second.
		string manifest = Path.Combine(Application.persistentDataPath, "Windows.unity3d");
		// The manifest path is made into a directory holding AssetBundleManifest.json, which lists
		// sound1 as costume_image's dependency, and AssetBundle.LoadFromFile is pointed at that
		// directory.
		Directory.CreateDirectory(manifest);
		File.WriteAllText(Path.Combine(manifest, "AssetBundleManifest.json"), "{\"bundles\":{\"costume_image.unity3d\":[\"sound1.unity3d\"]}}");
		AssetBundle manifestBundle = AssetBundle.LoadFromFile(manifest);
		// Stage.Set writes the manifest into the private mAssetBundleManifest field; Unload(false)
		// then frees the manifest bundle but, as in Unity, keeps the manifest object already
		// loaded.
		Stage.Set(loader.GetComponent<WDAssetbundle.AssetBundleManager>(), "mAssetBundleManifest", manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest"));
		manifestBundle.Unload(false);
		Assert.NotNull(loader.Load<Texture2D>(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, "icon_costume_101"));
		Assert.NotNull(loader.Load<Texture2D>(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE, "icon_costume_202"));
		loader.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE);
		Assert.True(Loaded("costume_image.unity3d") && Loaded("sound1.unity3d"));
		loader.UnloadAssetBundle(ResourceLoader.ASSETBUNDLE.AT_COSTUME_IMAGE);
		Assert.False(Loaded("costume_image.unity3d") || Loaded("sound1.unity3d"));

		Run(loader.LoadLevelAsync("SceneLobby"));
		// LoadLevelAsync loads SceneLobby from its own scene_scenelobby bundle.
		Assert.True(Scenes.GetSceneByName("SceneLobby").isLoaded);
		Assert.True(Loaded("scene_scenelobby.unity3d"));

		// ClearResourcesAsync is expected to drop the scene bundle but keep datas loaded.
		Run(loader.ClearResourcesAsync());
		Assert.False(Loaded("scene_scenelobby.unity3d"));
		Assert.True(Loaded("datas.unity3d"));
	}

	[Fact]
	public void UnknownIdsGiveNullOrTheIdAndTokensExpand()
	{
		Stage.Fresh();
		Global.Create();
		StringManager strings = Global.stringManager;
		Assert.Equal("Use Bandage?", strings.GetString("STR_USE_ITEM"));
		Assert.Equal("OK", strings.GetString("STR_CONFIRM"));
		// An unknown id comes back unchanged, and inside a string an unknown {ITEM:n} or {STR:k}
		// token becomes "(unknown)".
		Assert.Equal("NO_SUCH_ID", strings.GetString("NO_SUCH_ID"));
		Assert.Equal("Got (unknown) and (unknown)", strings.GetString("Got {ITEM:99999} and {STR:NO_SUCH_ID}"));
		Assert.Equal("NO_SUCH_ID", DefaultStringManager.Instance.GetString("NO_SUCH_ID"));

		// Lookups by an unknown id give null rather than throwing.
		Assert.Null(Global.itemManager.GetItemInfo(99999));
		Assert.Null(Global.mailManager.GetMailInfo(99999));
		Assert.Null(Global.marketDataManager.GetData("no_such_product"));
		Assert.Null(Global.eventDataManager.GetData("no_such_icon"));
		Assert.Null(Global.costumeDataManager.GetCostumeData(99999));
		// Character.None gives an empty list, not null.
		Assert.Empty(Global.costumeDataManager.GetCostumeDataList(AccountManager.Character.None));
		Assert.Equal("Tip 3", Global.tutorialManager.GetTutorialInfo(103).title);

		// CheckResource is expected to be true for costume 100 and false for both 102 and an
		// unknown id.
		Assert.True(Global.costumeDataManager.CheckResource(100));
		Assert.False(Global.costumeDataManager.CheckResource(102));
		Assert.False(Global.costumeDataManager.CheckResource(99999));
	}

	[Fact]
	public void MissingBundleOrAssetGivesNullAndAnUnloadedBundleLoadsAgain()
	{
		Stage.Fresh();
		Global.Create();
		ResourceLoader loader = ResourceLoader.Instance;
		// A missing bundle, a missing sound in a loaded bundle and a missing table each give null.
		Assert.Null(loader.Load<Texture2D>("no_such_bundle.unity3d", "image"));
		Assert.Null(loader.Load<AudioClip>(ResourceLoader.ASSETBUNDLE.AT_SOUND, "no_such_sound"));
		Assert.Null(loader.Load<Strings>(ResourceLoader.ASSETBUNDLE.AT_DATAS, "no_such_table"));

		bool called = false;
		// The texture starts non-null, so a null seen afterwards can only have come from the
		// callback.
		Texture2D texture = new Texture2D(1, 1);
		// The async load still calls back when the bundle is missing, passing null.
		Run(loader.LoadAsync<Texture2D>("no_such_bundle.unity3d", "image", t => { called = true; texture = t; }));
		Assert.True(called);
		Assert.Null(texture);

		// A forced unload by file name drops the bundle, and the next Load is expected to bring it
		// back on demand.
		loader.UnLoadForceAssetBundle("sound0.unity3d");
		Assert.False(Loaded("sound0.unity3d"));
		Assert.NotNull(loader.Load<AudioClip>("sound0.unity3d", "whistle"));
	}

	[Fact]
	public void BundleCryptoDecryptsWhatItEncrypts()
	{
		CryptoBase crypto = CryptoFactory.createCryptoForAssetBundle();
		byte[] plain = Encoding.UTF8.GetBytes("StreamingAssets/Windows/datas.unity3d");
		byte[] sealed_ = crypto.Encrypt(plain);
		// The ciphertext has to differ from the plaintext, and decrypting it has to give the same
		// bytes back.
		Assert.NotEqual(plain, sealed_);
		Assert.Equal(plain, crypto.Decrypt(sealed_));
	}
}
