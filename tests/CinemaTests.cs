/*
 * J45 around the take: CinemaETManager puts the scene's light back when a cut scene ends, and the
 * ending credits' dummies have their actors placed and played, and a selection action reaches
 * DialogCaptionManager at its frame.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class CinemaTests
{
	[Fact]
	public void CinemaEndRestoresTheLightRecordedAtItsStart()
	{
		Stage.Fresh();
		RenderSettings.ambientLight = new Color(0.2f, 0.3f, 0.4f);
		Light sun = new GameObject("Sun").AddComponent<Light>();
		sun.intensity = 0.5f;
		CinemaETManager et = Singleton<CinemaETManager>.Instance;
		et.directionLight = sun;

		// Nothing recorded: the end leaves the cut scene's light.
		sun.intensity = 2f;
		et.end_cinema_lightsetting();
		Assert.Equal(2f, sun.intensity);

		sun.intensity = 0.5f;
		et.begin_cinema();
		RenderSettings.ambientLight = Color.red;
		sun.intensity = 3f;
		sun.gameObject.SetActive(false);
		et.end_cinema_lightsetting();
		Assert.Equal(0.3f, RenderSettings.ambientLight.g, 3);
		Assert.Equal(0.5f, sun.intensity);
		Assert.True(sun.gameObject.activeSelf);
	}

	[Fact]
	public void EndingCreditDummyHasItsActorPlacedOnceAndPlayed()
	{
		Stage.Fresh();
		Dba.NewEndingCredit credit = new GameObject("EndingCredit").AddComponent<Dba.NewEndingCredit>();
		GameObject prefab = new GameObject("Actor");
		prefab.SetActive(false);
		prefab.AddComponent<Animator>();
		Transform point = new GameObject("Point").transform;
		point.position = new Vector3(1, 0, 2);
		var info = new Dba.NewEndingCredit.SceneInfo { actorPrefab = prefab, actorPoint = point, animationState = "Bow" };
		credit.sceneInfoList.Add(info);
		EndingCreditActorDummy[] dummies = new EndingCreditActorDummy[2];
		for (int i = 0; i < 2; i++)
		{
			dummies[i] = new GameObject("Dummy" + i).AddComponent<EndingCreditActorDummy>();
			dummies[i].actorObject = prefab;
		}

		Host.Frame();
		GameObject actor = info.actor;
		Assert.Single(credit.GetComponentsInChildren<Animator>());
		Assert.True(actor.activeSelf);
		Assert.Equal(point.position, actor.transform.position);
		Assert.False(dummies[0].gameObject.activeSelf || dummies[1].gameObject.activeSelf);
		Host.Frame();
		Assert.True(actor.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bow"));
	}

	[Fact]
	public void SelectionActionWithNoIdsClearsTheCaptionAtItsFrame()
	{
		Stage.Fresh();
		Global.Create();
		DialogCaptionManager captions = DialogCaptionManager.Instance;
		captions._caption_text = new GameObject("Caption").AddComponent<UnityEngine.UI.Text>();
		captions._caption_text.text = "Who is there?";
		GOSelectionAction action = new GOSelectionAction();
		action._start_frame = 10;
		action.execute(10, 0f);
		Host.Seconds(0.5f);
		Assert.True(captions._caption_text.gameObject.activeSelf, "waits for frame 10");
		Host.Seconds(0.6f);
		Assert.False(captions._caption_text.gameObject.activeSelf);
		Assert.Equal("", captions._caption_text.text);
	}
}
