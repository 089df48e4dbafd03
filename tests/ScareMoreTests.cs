/*
 * Scares (J37), more: the lying girl, shown in the dark at Hard, lunges on touch and dissolves; a roach wanders in
 * its zone and comes back to its place after a stomp.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ScareMoreTests
{
	// At Hard the lying girl and her touch trigger show only while her light is off; a touch locks input and pulls her
	// other model to the camera, OnPlayEffect dissolves it, and turning her off frees it and unlocks input. A roach
	// wanders only while the player is in its zone; stomped, it stops and is back at its place three seconds later.
	[Fact]
	public void LyingGirlLungesAndDissolvesAndStompedRoachComesBack()
	{
		Stage.Fresh();
		Global.Create();
		Global.playerInfo.difficulty = LevelofDifficulty.Hard;
		PlayerBehaviour player = Stage.Player(Stage.Game());
		GameObject go = new GameObject("LyingGirl");
		go.SetActive(false);
		GhostLyingGirlBehaviour girl = go.AddComponent<GhostLyingGirlBehaviour>();
		girl.meshPrefab = new GameObject("Girl");
		girl.meshPrefabEx = new GameObject("GirlEx");
		girl.meshPrefabEx.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
		girl.meshPrefabEx.AddComponent<DissolveEffectBehaviour>();
		girl.touchTrigger = new GameObject("Touch");
		girl.lightController = new GameObject("Light").AddComponent<LightControllerBehaviour>();
		girl.cameraLocalPosition = new Vector3(0, 0, 0.5f);
		go.SetActive(true);
		Host.Frames(2);
		Assert.False(girl.touchTrigger.activeSelf, "hidden in the light");
		girl.lightController.TurnOff(false);
		Host.Frames(2);
		Assert.True(girl.touchTrigger.activeSelf && go.transform.GetChild(0).gameObject.activeSelf, "shown in the dark");
		girl.SendMessage("OnTouched", new EventTriggerMessage());
		Host.Seconds(0.5f);
		Transform cam = GameManager.instance.mainCamera.transform;
		Transform lunge = go.transform.GetChild(0);
		Assert.True(player.ignoreInput);
		Assert.True((cam.position + cam.forward * 0.5f - lunge.position).magnitude < 0.01f, "at the camera");
		girl.SendMessage("OnPlayEffect", new EventTriggerMessage { floatParam = 1f });
		Host.Seconds(1.5f);
		Assert.Equal(0f, lunge.GetComponent<Renderer>().material.GetFloat("_DissolvePower"));
		go.SetActive(false);
		Host.Frame();
		Assert.False(player.ignoreInput);
		Assert.Equal(0, go.transform.childCount);

		Physics.gravity = Vector3.zero; // no floor: the player would fall away from the roach
		ZoneTriggerBehaviour zone = new GameObject("Zone").AddComponent<ZoneTriggerBehaviour>();
		GameObject bug = new GameObject("Roach");
		bug.transform.position = player.transform.position + new Vector3(1f, 0, 1f);
		bug.AddComponent<MeshRenderer>();
		RoachBehaviour roach = bug.AddComponent<RoachBehaviour>();
		roach.zone = zone;
		roach.deadable = true;
		roach.killSound = "Roach";
		Vector3 home = bug.transform.position;
		Host.Seconds(2f);
		Assert.Equal(home, bug.transform.position);
		player.zoneTrigger = zone;
		Host.Seconds(2f);
		Assert.NotEqual(home, bug.transform.position);
		Assert.Equal(home.y, bug.transform.position.y);
		Host.SetKey(KeyCode.W, true);
		Host.Frames(2);
		bug.transform.position = player.transform.position;
		Host.Frame();
		Host.SetKey(KeyCode.W, false);
		Vector3 stomped = bug.transform.position;
		Host.Seconds(2.5f);
		Assert.Equal(stomped, bug.transform.position);
		Assert.True(Host.Until(() => bug.transform.position == home, 60), "back home");
	}
}
