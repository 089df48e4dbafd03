/*
 * More of J32: companions made by Companion.AddCompanion from the shipped JiHyeon_Chase (follows the player
 * inside its chaseable area) and SoYoung_Wait (keeps its place) data.
 */
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class GuardAndCompanionMoreTests
{
	// A game scene (GameManager, interface, camera) and a player standing at `at`, its control off.
	static GameManager Scene(Vector3 at)
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		GameObject inventory = new GameObject("Inventory");
		inventory.SetActive(false);
		gm.UI.inventory = inventory.AddComponent<InventoryBehaviour>();
		PlayerBehaviour player = Stage.Player(gm);
		player.transform.position = at;
		player.enabled = false;
		return gm;
	}

	static GameObject Companion(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<CharacterController>();
		GameObject mesh = new GameObject(name + "_Mesh");
		mesh.transform.SetParent(go.transform, false);
		mesh.AddComponent<Animator>().Play("Base Layer.Locomotion.Normal");
		go.AddComponent<NonPlayerBehaviour>();
		go.AddComponent<FacialAnimationBehaviour>();
		return go;
	}

	// JiHyeon follows a player inside its chaseable triangle; SoYoung waits where its data puts it.
	[Fact]
	public void ChaseCompanionFollowsAndWaitCompanionStays()
	{
		GameManager gm = Scene(new Vector3(0f, 0f, -8f));
		GameObject jiHyeon = Companion("JiHyeon");
		Assert.IsType<CompanionChase>(global::Companion.AddCompanion(jiHyeon, "JiHyeon_Chase.asset", false));
		GameObject soYoung = Companion("SoYoung");
		Assert.IsType<CompanionWait>(global::Companion.AddCompanion(soYoung, "SoYoung_Wait.asset", false));
		Host.Seconds(6f);
		Assert.True((jiHyeon.transform.position - gm.player.transform.position).magnitude < 3f, "JiHyeon came after " + jiHyeon.transform.position);
		Assert.True((soYoung.transform.position - new Vector3(2f, 0f, 0f)).magnitude < 0.1f, "SoYoung stayed at " + soYoung.transform.position);
		// Out of its area the player is no longer followed.
		gm.player.transform.position = new Vector3(0f, 0f, 30f);
		Vector3 left = jiHyeon.transform.position;
		Host.Seconds(3f);
		Assert.True((jiHyeon.transform.position - left).magnitude < 3f, "stays in its area");
	}
}
