/*
 * J45 around the take: CinemaETManager puts the scene's light back when a cut scene ends, and the
 * ending credits place and play their actors.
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
	public void EndingCreditPlacesItsActorOnceAndPlaysItsState()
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

		credit.CreateActor(info);
		GameObject actor = info.actor;
		credit.CreateActor(info);
		Assert.Same(actor, info.actor);
		Assert.True(actor.activeSelf);
		Assert.Equal(point.position, actor.transform.position);
		Assert.Same(credit.transform, actor.transform.parent);
		credit.PlayActorAnimation(info);
		Host.Frame();
		Assert.True(actor.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bow"));
	}
}
