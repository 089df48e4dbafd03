/*
 * Scares, last (J37): the big baby's earthquakes, the talisman's lights, SoYoung's carrier area; and J33's
 * SungA ambience fading with SungA's detection.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ScareLastTests
{
	// GhostTests' scene, its player on a mesh with an Animator, the main camera current.
	static PlayerBehaviour Scene()
	{
		PlayerBehaviour player = GhostTests.Scene();
		GameObject mesh = new GameObject("PlayerMesh");
		mesh.AddComponent<Animator>();
		player.ReloadMesh(mesh);
		GameManager.currentCamera = GameManager.instance.mainCamera.camera;
		return player;
	}

	// The big baby quakes 1 s after it is enabled and again within 10-30 s, at the player's floor, until
	// the event graph deactivates it. The talisman shows its lights only while held. The carrier area
	// sets CarriedBlend by volume and freezes SoYoung only while the player faces the volume's way.
	[Fact]
	public void BigBabyQuakesUntilHiddenTalismanLightsWhenHeldCarrierFreezesSoYoung()
	{
		PlayerBehaviour player = Scene();
		player.transform.position = new Vector3(2, 3.5f, 1);
		GameObject quake = new GameObject("Quake");
		quake.SetActive(false);
		GameObject go = new GameObject("BigBaby");
		go.SetActive(false);
		GhostBigBabyBehaviour baby = go.AddComponent<GhostBigBabyBehaviour>();
		baby.earthquakeEffect = quake;
		baby.meshPrefab = new GameObject("BigBabyMesh");
		baby.meshPrefab.SetActive(false);
		go.SetActive(true);
		Host.Seconds(0.5f);
		Assert.False(quake.activeSelf, "waits 1 s");
		Host.Seconds(0.6f);
		Assert.True(quake.activeSelf, "quakes");
		Assert.Equal(new Vector3(2, 6, 1), quake.transform.position);
		quake.SetActive(false);
		Host.Seconds(9.5f);
		Assert.False(quake.activeSelf, "not before 10 s");
		Assert.True(Host.Until(() => quake.activeSelf, 1300), "quakes again");
		quake.SetActive(false);
		go.SetActive(false);
		Host.Seconds(31f);
		Assert.False(quake.activeSelf, "ends when hidden");
		// One placed without a mesh prefab turns visible by the camera with no mesh to show.
		GhostBigBabyBehaviour bare = new GameObject("BareBaby").AddComponent<GhostBigBabyBehaviour>();
		bare.transform.position = player.transform.position;
		Host.Frame();
		Assert.True(bare.isEnter);
		Object.Destroy(bare.gameObject);

		GhostLookbackGirlPuzzleBehaviour girl = new GameObject("LookbackPuzzle").AddComponent<GhostLookbackGirlPuzzleBehaviour>();
		TalismanTaegeukBehaviour talisman = new GameObject("Talisman").AddComponent<TalismanTaegeukBehaviour>();
		talisman.spotLight = new GameObject("Spot").transform;
		talisman.pointLight = new GameObject("Point").transform;
		talisman.pointLight.SetParent(talisman.transform, false);
		talisman.effect = new GameObject("Effect");
		talisman.trigger = new GameObject("Trigger");
		talisman.transform.position = new Vector3(5, 0, 5);
		girl.talismanTaegeuk = talisman;
		Host.Frame();
		Assert.False(talisman.spotLight.gameObject.activeSelf || talisman.effect.activeSelf);
		Assert.True(talisman.trigger.activeSelf);
		Assert.Equal(new Vector3(5, 0.12f, 5), talisman.pointLight.position);
		Global.playerInfo.AddItem(10230, 1);
		girl.SendMessage("OnStart");
		Host.Frame();
		Assert.True(talisman.spotLight.gameObject.activeSelf && talisman.effect.activeSelf, "held");
		Assert.False(talisman.trigger.activeSelf);
		Assert.Equal(new Vector3(0, 0, -0.1f), talisman.pointLight.localPosition);
		player.UnbindingObject();

		GameObject soYoungGo = new GameObject("SoYoung");
		soYoungGo.AddComponent<CharacterController>();
		GameManager.instance.soYoung = soYoungGo.AddComponent<NonPlayerBehaviour>();
		SoyoungCarrierArea area = new GameObject("Carrier").AddComponent<SoyoungCarrierArea>();
		area.frontCollider = new GameObject("Front").AddComponent<BoxCollider>();
		area.backCollider = new GameObject("Back").AddComponent<BoxCollider>();
		area.backCollider.transform.position = new Vector3(0, 0, -3);
		area.backCollider.transform.rotation = Quaternion.Euler(0, 180, 0);
		area.bindSoyoung = area.gameObject.AddComponent<BoxCollider>();
		area.icon = new GameObject("Icon");
		player.transform.position = new Vector3(0, 0, -3);
		player.transform.rotation = Quaternion.Euler(0, 180, 0);
		Host.Frame();
		Assert.Equal(1f, player.animator.GetFloat("CarriedBlend"));
		Assert.True(area.bindSoyoung.enabled && area.icon.activeSelf, "faces the back");
		Assert.False(GameManager.instance.soYoung.charController.enabled, "frozen");
		player.transform.position = Vector3.zero;
		Host.Frame();
		Assert.Equal(0f, player.animator.GetFloat("CarriedBlend"));
		Assert.False(area.bindSoyoung.enabled, "turned away");
		Assert.True(GameManager.instance.soYoung.charController.enabled && area.icon.activeSelf);
		player.transform.position = new Vector3(0, 0, 5);
		Host.Frame();
		Assert.False(area.icon.activeSelf, "outside");
		// Walking out while facing the back frees her too.
		player.transform.position = new Vector3(0, 0, -3);
		Host.Frame();
		player.transform.position = new Vector3(0, 0, 5);
		Host.Frame();
		Assert.True(GameManager.instance.soYoung.charController.enabled, "freed outside");
	}

	// Losing SungA's detection fades the ambience in over half of SungA's LimitTime, detection fades it
	// out, leaving the volume drops it to the minimum and the player's death silences it.
	[Fact]
	public void SungaAmbienceFadesWithDetection()
	{
		PlayerBehaviour player = Scene();
		player.gameObject.tag = "Player";
		GameObject sungAGo = new GameObject("SungA");
		sungAGo.SetActive(false);
		SungABehaviour sungA = sungAGo.AddComponent<SungABehaviour>();
		sungA.LimitTime = 2f;
		GameObject go = new GameObject("Ambience");
		go.SetActive(false);
		GhostSungaAmbience ambience = go.AddComponent<GhostSungaAmbience>();
		AudioSource source = go.GetComponent<AudioSource>();
		source.clip = AudioClip.Create("amb", 44100, 2, 44100, false);
		ambience.sungaBehaviour = sungA;
		go.SetActive(true);
		Host.Seconds(0.5f);
		Assert.InRange(source.volume, 0.3f, 0.7f);
		Assert.True(source.isPlaying);
		Host.Seconds(0.6f);
		Assert.Equal(1f, source.volume);
		sungA.IsTargetDetect = true;
		Host.Seconds(1.1f);
		Assert.Equal(0f, source.volume);
		sungA.IsTargetDetect = false;
		Host.Seconds(0.5f);
		go.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
		Host.Frame();
		Assert.Equal(0f, source.volume);
		go.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		sungA.IsTargetDetect = true;
		Host.Frame();
		sungA.IsTargetDetect = false;
		Host.Seconds(0.5f);
		Assert.True(source.volume > 0.3f, "fades in again");
		player.DieSuddenly();
		Host.Frame();
		Assert.Equal(0f, source.volume);
	}
}
