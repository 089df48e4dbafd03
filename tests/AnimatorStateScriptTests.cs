/*
 * Animator state scripts (J32, J37, J31), attached to their states as the controller assets hold them and run by the Animator as
 * the game enters those states: an event graph's CrossFade node (the book girl's reaction swaps her material; a
 * waiting companion's reaction and attack turn it to the player and back) and the companion's own Speed parameter (its
 * Stop state picks an idle after its wait). The guard's ambush state script, entered by its isAmbushWait parameter,
 * is run in GuardAmbushTests.
 */
using StandIn;
using UnityEngine;
using Xunit;
using static GuardAndCompanionTests;

public class AnimatorStateScriptTests
{
	// Fires an event graph whose one node cross-fades the target's Animator to the state.
	static void CrossFade(GameObject target, string state)
	{
		EventTrigger trigger = Stage.Trigger("CrossFade" + state);
		trigger.nodes[0].nextNode[0] = "fade";
		trigger.nodes = new[] { trigger.nodes[0], new EventNode { id = "fade", nodeType = EventNodeType.CharacterControl,
			intParam1 = (int)EventCharControlType.Animation, intParam2 = (int)EventAnimationType.CrossFade, stringParam1 = state,
			floatParam = 0.1f, targetObjectType = EventTargetObjectType.GameObject, objectParam = target, nextNode = new string[3] } };
		trigger.Trigger();
	}

	static bool PickedIdle(Animator animator)
	{
		return animator.GetBool("Idle0") || animator.GetBool("Idle1") || animator.GetBool("Idle2");
	}

	// The event graph cross-fades the book girl to her reaction, and a waiting companion (its Stop state first) to its
	// reaction and attack states.
	[Fact]
	public void StateScriptsRunWhenTheGameEntersTheirStates()
	{
		Scene(new Vector3(6f, 0f, 0f));
		GameObject book = new GameObject("BookGirl");
		Renderer body = new GameObject("Body").AddComponent<MeshRenderer>();
		body.transform.SetParent(book.transform, false);
		GhostBookGirlReactionSM swap = ScriptableObject.CreateInstance<GhostBookGirlReactionSM>();
		swap.changeMaterial = new Material(Shader.Find("Standard"));
		Host.AddStateScript(book.AddComponent<Animator>(), "Reaction", swap);
		CrossFade(book, "Reaction");
		Assert.True(Host.Until(() => body.sharedMaterial == swap.changeMaterial, 10), "the book girl's material");

		// SoYoung waits at (2, 0, 0) facing +z, the player 4 m to her right; standing still, she is in her Stop state.
		GameObject soYoung = Companion("SoYoung");
		Animator animator = soYoung.GetComponentInChildren<Animator>(true);
		Host.AddStateScript(animator, "Stop", ScriptableObject.CreateInstance<SM_Stop>(), "Speed", 0f);
		Host.AddStateScript(animator, "Reaction", ScriptableObject.CreateInstance<SM_Reaction>());
		Host.AddStateScript(animator, "Attack", ScriptableObject.CreateInstance<SM_Attack>());
		global::Companion.AddCompanion(soYoung, "SoYoung_Wait.asset", false);
		Host.Seconds(4.5f);
		Assert.False(PickedIdle(animator), "still waiting");
		Assert.True(Host.Until(() => PickedIdle(animator), 60), "picks an idle after 5 s");
		foreach (string state in new[] { "Reaction", "Attack" })
		{
			CrossFade(soYoung, state);
			Assert.True(Host.Until(() => Vector3.Angle(soYoung.transform.forward, Vector3.right) <= 45f, 30), state + ": turns to the player");
			Assert.True(Host.Until(() => Vector3.Angle(soYoung.transform.forward, Vector3.forward) < 1f, 120), state + ": turns back");
		}
	}
}
