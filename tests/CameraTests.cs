/*
 * J24 cameras: the main camera at the player's head with its effects from the config and its radial
 * blur; the point camera's views taking over from the main camera and handing back, and the cancel
 * input stepping out of an observer view one level at a time.
 */
using StandIn;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Each test builds its own scene through Scene(), which starts with Stage.Fresh, and moves time
/// forward with Host.Frame or Host.Seconds.
/// </summary>
public class CameraTests
{
	// A game scene with an inactive player (head node at 1, 1.6, 2), the main camera and a point camera.
	static GameManager Scene()
	{
		Stage.Fresh();
		Global.Create();
		GameManager gm = Stage.Game();
		GameObject player = new GameObject("Player");
		// The player is never activated, so its behaviour never updates. Here it only supplies the
		// head node and the ignoreInput flag that the point camera toggles.
		player.SetActive(false);
		gm.player = player.AddComponent<PlayerBehaviour>();
		gm.player.ignoreInput = false;
		gm.player.nodeHeadCamera = new GameObject("Head").transform;
		gm.player.nodeHeadCamera.position = new Vector3(1f, 1.6f, 2f);
		GameObject main = new GameObject("MainCamera");
		// The object stays inactive while the camera and effect components are added and assigned,
		// so whatever runs on activation finds them set. The point camera below is built the same
		// way.
		main.SetActive(false);
		gm.mainCamera = main.AddComponent<MainCameraBehaviour>();
		gm.mainCamera.camera = main.AddComponent<Camera>();
		gm.mainCamera.levels = main.AddComponent<CC_Levels>();
		gm.mainCamera.bloom = main.AddComponent<Bloom>();
		gm.mainCamera.ssao = main.AddComponent<ScreenSpaceAmbientObscurance>();
		gm.mainCamera.radialBlur = main.AddComponent<CC_RadialBlur>();
		main.SetActive(true);
		GameObject point = new GameObject("PointCamera");
		point.SetActive(false);
		gm.pointCamera = point.AddComponent<PointCameraBehaviour>();
		gm.pointCamera.camera = point.AddComponent<Camera>();
		point.AddComponent<PointCameraObserveViewBehaviour>();
		point.SetActive(true);
		// One frame lets the newly activated behaviours run once before anything is checked.
		Host.Frame();
		return gm;
	}

	[Fact]
	public void MainCameraSitsAtTheHeadOrAttachNodeWithEffectsFromConfig()
	{
		GameManager gm = Scene();
		Global.config.gamma = 1f;
		Global.config.bloomEffect = false;
		Global.config.ssao = true;
		// A frame is stepped after each config change before the effects are checked, since the
		// camera picks up the config during a frame.
		Host.Frame();
		MainCameraBehaviour main = gm.mainCamera;
		Assert.Equal(new Vector3(1f, 1.6f, 2f), main.transform.position);
		Assert.True(main.levels.enabled);
		Assert.Equal(1.2f, main.levels.inputGammaB, 4);
		Assert.False(main.bloom.enabled);
		Assert.True(main.ssao.enabled);
		Global.config.ssao = false;
		Host.Frame();
		Assert.False(main.ssao.enabled);

		// Once attachNode is set, the camera follows it instead of the head node, moving from (1,
		// 1.6, 2) to (0, 1, 5) within one frame.
		main.attachNode = new GameObject("Seat").transform;
		main.attachNode.position = new Vector3(0f, 1f, 5f);
		Host.Frame();
		Assert.Equal(new Vector3(0f, 1f, 5f), main.transform.position);
	}

	[Fact]
	public void HitBlurFadesWithinASecondWhileFaintnessStays()
	{
		MainCameraBehaviour main = Scene().mainCamera;
		Assert.False(main.radialBlur.enabled);
		// A hit of 2 with an offset of 0.1 in x gives a blur amount near 0.25, with its centre
		// pushed past 0.6. The wait of 1.1 s is just over the one second the fade may take.
		main.SetHitDamageEffect(2f, new Vector2(0.1f, 0f));
		Host.Frame();
		Assert.True(main.radialBlur.enabled);
		Assert.InRange(main.radialBlur.amount, 0.25f, 0.26f);
		Assert.True(main.radialBlur.center.x > 0.6f, "moved toward the hit");
		Host.Seconds(1.1f);
		Assert.False(main.radialBlur.enabled);

		// Unlike the hit blur, faintness holds the blur on: after 2 s it is still enabled at a
		// steady 0.13.
		main.SetFaintnessEffect(1f);
		Host.Seconds(2f);
		Assert.True(main.radialBlur.enabled);
		Assert.Equal(0.13f, main.radialBlur.amount, 4);
	}

	[Fact]
	public void PointCameraViewsTakeOverAndEndHandsBack()
	{
		GameManager gm = Scene();
		PointCameraBehaviour point = gm.pointCamera;
		// Starting the flying view hands control over within the call, with no frame stepped: the
		// main camera goes off, player input is ignored and currentCamera switches.
		point.StartPointCameraToFlying();
		Assert.True(point.camera.enabled);
		Assert.False(gm.mainCamera.camera.enabled);
		Assert.True(gm.player.ignoreInput);
		Assert.Same(point.camera, GameManager.currentCamera);
		point.reservedPosition = new Vector3(5f, 1.6f, 2f);
		Host.Seconds(3f);
		Assert.True(Vector3.Distance(point.transform.position, point.reservedPosition) < 0.01f, "flew");

		Transform shot = new GameObject("Shot").transform;
		shot.position = new Vector3(0f, 3f, 0f);
		point.StartPointCameraToCinema(shot, false);
		// The shot moves after the cinema view has started, and one frame later the camera is at
		// the new spot, so the view tracks the transform each frame.
		shot.position = new Vector3(0f, 3f, 4f);
		Host.Frame();
		Assert.Equal(shot.position, point.transform.position);

		point.EndPointCamera();
		Assert.False(point.isStarted);
		Assert.False(point.camera.enabled);
		Assert.True(gm.mainCamera.camera.enabled);
		Assert.False(gm.player.ignoreInput);
		Assert.Same(gm.mainCamera.camera, GameManager.currentCamera);
	}

	/// <summary>
	/// Delivers a cancel through SendMessage; proceed comes back true when the point camera used it
	/// and stays false when no observer view was open.
	/// </summary>
	static InputEventMessage Cancel(PointCameraBehaviour point)
	{
		InputEventMessage msg = new InputEventMessage { type = InputEventType.Cancel };
		point.SendMessage("OnInputEvent", msg);
		return msg;
	}

	[Fact]
	public void ObserverTurnsWithinItsRangeAndCancelStepsOutOneLevelAtATime()
	{
		GameManager gm = Scene();
		PointCameraBehaviour point = gm.pointCamera;
		Assert.False(Cancel(point).proceed, "no observer view: cancel left alone");
		Transform desk = new GameObject("Desk").transform;
		desk.position = new Vector3(0f, 0f, 10f);
		// Observing the desk at (0, 0, 10) from a distance of 2 puts the camera at (0, 0, 8), 2 m
		// short of it along z.
		point.StartPointCameraToObserver(desk, false, 2f, new Vector2(-30f, 30f), new Vector2(-10f, 10f), Vector2.zero, 4f, false);
		Assert.Equal(new Vector3(0f, 0f, 8f), point.transform.position);
		// Three seconds of large mouse X input push the yaw to its limit: 330 degrees is -30, the
		// lower end of the first range given above.
		Host.SetAxis("Mouse X", 100f);
		Host.Seconds(3f);
		Host.SetAxis("Mouse X", 0f);
		Assert.Equal(330f, point.transform.eulerAngles.y, 1);

		Transform drawer = new GameObject("Drawer").transform;
		point.ZoomIn(drawer, 1f, Vector2.zero, Vector2.zero, Vector2.zero, 1f);
		Assert.Equal(2, point.GetObserverDepth());
		// Each cancel removes one observer level: from depth 2 back to 1, with the point camera
		// still started.
		Assert.True(Cancel(point).proceed);
		Assert.Equal(1, point.GetObserverDepth());
		Assert.True(point.isStarted);

		// At depth 1, cancel sets the view to Stop rather than ending it at once; the hand-back to
		// the main camera follows within a second.
		Assert.True(Cancel(point).proceed);
		Assert.Equal(PointCameraBehaviour.ViewType.Stop, point.viewType);
		Host.Seconds(1f);
		Assert.False(point.isStarted);
		Assert.True(gm.mainCamera.camera.enabled);
	}
}
