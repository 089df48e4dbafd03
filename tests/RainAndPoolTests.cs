/*
 * J49: "rain_state_change_event" flashes thunder on the outdoor environment, streams the window
 * glass toward the new rain and swaps RainEffectManager's rain sets; rain effects turn on by distance. J50: pooled spawn and recycle by
 * prefab, and EffectLinker, DynamicMeshBehaviour and DynamicPrefab making and removing their children.
 */
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

public class RainAndPoolTests
{
	/// <summary>
	/// Builds a Standard-shader material with the two rain values the glass tests read. All four of
	/// the glass's materials are made with it.
	/// </summary>
	static Material Glass(float rainPower, float rainSpeed)
	{
		Material mat = new Material(Shader.Find("Standard"));
		mat.SetFloat("_RainPower", rainPower);
		mat.SetFloat("_RainSpeed", rainSpeed);
		return mat;
	}

	/// <summary>
	/// Dispatches the rain change event with the new state as its payload. Every rain test in this
	/// file goes through it.
	/// </summary>
	static void Rain(ERainState state)
	{
		EventDispatcher.Dispatch(new EventObject("rain_state_change_event", state));
	}

	[Fact]
	public void RainStateChangeFlashesThunderAndStreamsTheWindowGlass()
	{
		Stage.Fresh();
		// Listeners left over from earlier tests are removed first, so only the components made
		// here receive the rain events.
		EventDispatcher.AllClearEventListener();
		Material sky = new Material(Shader.Find("Skybox/Cubemap"));
		sky.SetFloat("_Exposure", 1f);
		RenderSettings.skybox = sky;
		Material lightning = new Material(Shader.Find("Standard"));

		GameObject outdoor = new GameObject("Outdoor");
		// Both objects stay inactive while their components are added and their fields filled.
		// Unity's activation callbacks therefore run only once the settings are final.
		outdoor.SetActive(false);
		OutdoorEnvironmentBehaviour env = outdoor.AddComponent<OutdoorEnvironmentBehaviour>();
		env.materials = new[] { lightning };
		env.trees = new GameObject[0];
		env.enabledThunderEffect = true;
		// Equal minimum and maximum values fix every random draw: thunder every 0.2 seconds,
		// intensity 0.4, and sky exposure 0.3. This makes the exposure check an exact 0.3.
		env.thunderIntervalMin = env.thunderIntervalMax = 0.2f;
		env.thunderIntensityMin = env.thunderIntensityMax = 0.4f;
		env.skyboxExposureMin = env.skyboxExposureMax = 0.3f;
		GameObject window = new GameObject("Window");
		window.SetActive(false);
		WindowGlass glass = window.AddComponent<WindowGlass>();
		Material shared = Glass(0f, 0f);
		// Stage.Set fills the glass's private fields by name. The shared material is the one whose
		// values the test watches.
		Stage.Set(glass, "m_DefaultSharedMaterial", shared);
		Stage.Set(glass, "m_DefaultMat", Glass(0f, 0f));
		Stage.Set(glass, "m_DrizzleRainMat", Glass(1f, 0.5f));
		Stage.Set(glass, "m_HeavyRainMat", Glass(2f, 1f));
		outdoor.SetActive(true);
		window.SetActive(true);

		Rain(ERainState.Heavy);
		// Until polls for up to 60 frames for the first flash and returns whether one came.
		Assert.True(Host.Until(() => lightning.GetFloat("_Intensity") > 0f, 60));
		Assert.Equal(0.3f, sky.GetFloat("_Exposure"));
		// After 5.1 seconds the glass fade has finished. Rain power equals the heavy material's 2
		// to three decimals, and the run time has started counting.
		Host.Seconds(5.1f);
		Assert.Equal(2f, shared.GetFloat("_RainPower"), 3);
		Assert.True(shared.GetFloat("_RunTime") > 0f);

		Rain(ERainState.None);
		// Stopping the rain sets the lightning intensity to 0 at once, and no flash follows within
		// 60 frames.
		Assert.Equal(0f, lightning.GetFloat("_Intensity"));
		Assert.False(Host.Until(() => lightning.GetFloat("_Intensity") > 0f, 60));
		Host.Seconds(5.1f);
		Assert.Equal(0f, shared.GetFloat("_RainPower"), 3);

		// Disabled, the environment restores the sky and stops listening.
		outdoor.SetActive(false);
		Assert.Equal(1f, sky.GetFloat("_Exposure"));
		Rain(ERainState.Normal);
		Assert.False(Host.Until(() => lightning.GetFloat("_Intensity") > 0f, 60));

		// A change halfway through the glass's fade goes on from where the glass is.
		Host.Seconds(1.5f);
		// Normal was sent while the environment was off, but the window was still active. A heavy
		// change 1.5 seconds later, one frame on, leaves power between 0.45 and 0.6. So the glass
		// carried on from partway, neither reset to 0 nor jumped to 2.
		Rain(ERainState.Heavy);
		Host.Frame();
		Assert.InRange(shared.GetFloat("_RainPower"), 0.45f, 0.6f);
	}

	[Fact]
	public void RainStateChangeSwitchesRainEffectManagersSets()
	{
		Stage.Fresh();
		EventDispatcher.AllClearEventListener();
		GameObject go = new GameObject("RainEffectManager");
		go.SetActive(false);
		// The manager is set up while inactive, so it starts with all three sets filled in. The
		// drops under the normal set carry a RainEffect.
		RainEffectManager manager = go.AddComponent<RainEffectManager>();
		manager.normalRain = new GameObject("Normal");
		manager.heavyRain = new GameObject("Heavy");
		manager.commonRain = new GameObject("Common");
		ParticleSystem drops = new GameObject("Drops").AddComponent<ParticleSystem>();
		drops.transform.SetParent(manager.normalRain.transform, false);
		drops.gameObject.AddComponent<RainEffect>();
		go.SetActive(true);
		Assert.False(manager.normalRain.activeSelf || manager.heavyRain.activeSelf || manager.commonRain.activeSelf);

		Rain(ERainState.Normal);
		Host.Frame();
		Assert.True(manager.normalRain.activeSelf);
		drops.Play();
		// Switching from normal to heavy turns heavy on within a frame and stops the normal drops
		// at once. The normal set object itself stays active for three seconds.
		Rain(ERainState.Heavy);
		Host.Frame();
		Assert.True(manager.heavyRain.activeSelf);
		Assert.False(drops.isPlaying, "the normal rain stops at once");
		Assert.True(manager.normalRain.activeSelf, "and goes three seconds later");
		Host.Seconds(3.1f);
		Assert.False(manager.normalRain.activeSelf);

		Rain(ERainState.None);
		Host.Seconds(3.1f);
		Assert.False(manager.heavyRain.activeSelf);

		// Normal then heavy one frame apart: after 3.1 seconds heavy is on and normal is off.
		Rain(ERainState.Normal);
		Host.Frame();
		Rain(ERainState.Heavy);
		Host.Seconds(3.1f);
		Assert.True(manager.heavyRain.activeSelf, "a change within three seconds keeps the rain it turned on");
		Assert.False(manager.normalRain.activeSelf);
		// The last round sends normal, heavy a frame later, and then none. Both sets must be off
		// at the end.
		Rain(ERainState.Normal);
		Host.Seconds(3.1f);
		Rain(ERainState.Heavy);
		Host.Frame();
		Rain(ERainState.None);
		Host.Seconds(3.1f);
		Assert.False(manager.normalRain.activeSelf || manager.heavyRain.activeSelf, "no rain is left on");
	}

	[Fact]
	public void RainEffectTurnsOnByDistanceAndIndoorsOnlyOnItsFloor()
	{
		Stage.Fresh();
		GameObject rain = new GameObject("Rain");
		rain.SetActive(false);
		// The rain sits at a height of 3.5, and every distance below is measured from here.
		rain.transform.position = new Vector3(0f, 3.5f, 0f);
		RainEffectBehaviour effect = rain.AddComponent<RainEffectBehaviour>();
		effect.particle = new GameObject("Drops").AddComponent<ParticleSystem>();
		rain.SetActive(true);
		GameObject drops = effect.particle.gameObject;
		Assert.False(drops.activeSelf);
		Transform target = new GameObject("Player").transform;

		// Same floor, 4.5 away across but 2.4 below: within 5 only when height is ignored indoors.
		target.position = new Vector3(4.5f, 5.9f, 0f);
		// The second argument is true for the open and false for indoors, as the asserts show. The
		// full distance is √(4.5² + 2.4²) = 5.1, just over 5. Measured across only, it is 4.5.
		effect.OnUpdate(target, true);
		Assert.False(drops.activeSelf);
		effect.OnUpdate(target, false);
		Assert.True(drops.activeSelf);

		// Close by but a floor below: on in the open, off indoors.
		target.position = new Vector3(1f, 1f, 0f);
		// The point (1, 1, 0) is about 2.7 from the rain and 2.5 below it. That turns the effect
		// off indoors and on in the open.
		effect.OnUpdate(target, false);
		Assert.False(drops.activeSelf);
		effect.OnUpdate(target, true);
		Assert.True(drops.activeSelf);
	}

	[Fact]
	public void PooledObjectsSpawnAndRecycleToTheirPrefab()
	{
		Stage.Fresh();
		GameObject prefab = new GameObject("Bullet");
		BoxCollider prefabCollider = prefab.AddComponent<BoxCollider>();
		// A pool of two objects is made for the prefab, and spawning through the prefab's collider
		// takes from it.
		prefab.create_pool(2);
		Assert.Equal(2, prefab.count_pooled());
		Transform gun = new GameObject("Gun").transform;
		gun.position = new Vector3(10f, 0f, 0f);

		// The shot spawns under gun at local (1, 0, 0). Since gun sits at x 10, it lands at world
		// (11, 0, 0).
		BoxCollider shot = prefabCollider.spawn(gun, new Vector3(1f, 0f, 0f));
		Assert.True(shot.gameObject.activeSelf);
		Assert.Same(gun, shot.transform.parent);
		Assert.Equal(new Vector3(11f, 0f, 0f), shot.transform.position);
		// These two spawns use up the pool of two and need a third object beyond it. All three
		// count as spawned, the first shot included.
		prefab.spawn();
		prefab.spawn();
		Assert.Equal(0, prefab.count_pooled());
		Assert.Equal(3, prefabCollider.count_spawned());
		Assert.Contains(shot, prefabCollider.get_spawned());

		// Recycling deactivates the shot and makes it the only pooled object. The next spawn hands
		// back that same object.
		shot.recycle();
		Assert.False(shot.gameObject.activeSelf);
		Assert.Equal(new[] { shot.gameObject }, prefab.get_pooled());
		Assert.Equal(2, prefab.count_spawned());
		Assert.Same(shot.gameObject, prefab.spawn());

		prefab.recycle_all();
		Assert.Equal(3, prefab.count_pooled());
		Assert.Equal(0, prefab.count_spawned());
		// destroy_all empties the pool. Unity destroys objects at the end of the frame, and a
		// destroyed object then compares equal to null.
		prefabCollider.destroy_all();
		Host.Frame();
		Assert.Equal(0, prefab.count_pooled());
		Assert.True(shot == null);
	}

	[Fact]
	public void UnpooledPrefabsInstantiateAndUnknownObjectsAreDestroyedOnRecycle()
	{
		Stage.Fresh();
		GameObject prefab = new GameObject("Spark");
		// No pool was made for this prefab, so the spawned instance is not counted as spawned.
		GameObject spark = prefab.spawn(new Vector3(0f, 2f, 0f));
		Assert.Equal(new Vector3(0f, 2f, 0f), spark.transform.position);
		Assert.Equal(0, prefab.count_spawned());
		// Recycling an object no pool knows destroys it, which the null check after a frame shows.
		spark.recycle();
		Host.Frame();
		Assert.True(spark == null);

		// GameObjectPool makes a new object when empty and hands back the last pushed one.
		GameObjectPool<object> pool = new GameObjectPool<object>(1, () => new object());
		// Each pop on an empty pool calls the factory, so two pops give two different objects.
		object first = pool.pop();
		Assert.NotSame(first, pool.pop());
		pool.push(first);
		Assert.Same(first, pool.pop());
	}

	[Fact]
	public void EffectLinkerMakesChildrenUnderTheirParentsAndRemovesThemOnDisable()
	{
		Stage.Fresh();
		GameObject ghost = new GameObject("Ghost");
		ghost.SetActive(false);
		Transform hand = new GameObject("Hand").transform;
		hand.SetParent(ghost.transform, false);
		EffectLinker linker = ghost.AddComponent<EffectLinker>();
		// There is no Head object yet when the ghost is enabled, so on the first frame only Hand
		// gets its Fire clone.
		Stage.Set(linker, "m_LinkInfoList", new List<LinkInfo> {
			new LinkInfo { parentName = "Hand", prefab = new GameObject("Fire") },
			new LinkInfo { parentName = "Head", prefab = new GameObject("Smoke") } });
		ghost.SetActive(true);
		Host.Frame();
		Assert.Equal("Fire(Clone)", hand.GetChild(0).name);

		// A parent that appears later gets its effect then.
		Transform head = new GameObject("Head").transform;
		head.SetParent(ghost.transform, false);
		// After two frames Head has its Smoke and Hand still has one child, so Fire is not added a
		// second time.
		Host.Frames(2);
		Assert.Equal(1, head.childCount);
		Assert.Equal(1, hand.childCount);

		// Disabling the ghost removes every linked clone within a frame.
		ghost.SetActive(false);
		Host.Frame();
		Assert.Equal(0, hand.childCount + head.childCount);
	}

	[Fact]
	public void RainEffectPlaysNearTheCameraAndDirectionCullingShowsItsChildOnlyInFront()
	{
		Stage.Fresh();
		// currentCamera is static, so the finally block sets it back to null and later tests do
		// not see this camera.
		GameManager.currentCamera = new GameObject("Camera").AddComponent<Camera>();
		GameObject rain = new GameObject("Rain");
		ParticleSystem drops = new GameObject("Drops").AddComponent<ParticleSystem>();
		drops.transform.SetParent(rain.transform, false);
		rain.SetActive(false);
		rain.AddComponent<RainEffect>();
		GameObject child = new GameObject("Sheet");
		child.transform.SetParent(rain.transform, false);
		Stage.Set(rain.AddComponent<RainDirectionCulling>(), "m_Child", child);
		rain.SetActive(true);
		try
		{
			// At seven units along z the drops play and the culled child is shown. At nine units
			// on the other side, both turn off.
			GameManager.currentCamera.transform.position = new Vector3(0f, 0f, 7f);
			Host.Seconds(0.6f);
			Assert.True(drops.isPlaying && child.activeSelf);
			GameManager.currentCamera.transform.position = new Vector3(0f, 0f, -9f);
			Host.Seconds(0.6f);
			Assert.False(drops.isPlaying || child.activeSelf);
		}
		finally { GameManager.currentCamera = null; }
	}

	[Fact]
	public void DynamicMeshLoadsItsPrefabAsAChildAndDropsItOnDisable()
	{
		Stage.Fresh();
		// The streaming assets are copied into a uniquely named temporary folder. The relative
		// path of each file, taken by cutting off the source root, is appended to the copy root.
		string assets = Path.Combine(Path.GetTempPath(), "assets-" + Guid.NewGuid().ToString("N"));
		foreach (string file in Directory.GetFiles(Application.streamingAssetsPath, "*", SearchOption.AllDirectories))
		{
			string copy = assets + file.Substring(Application.streamingAssetsPath.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// This file is written only into the temporary copy, so the real streaming assets folder
		// is left unchanged.
		File.WriteAllText(Path.Combine(assets, "Windows/items.unity3d/Lamp.prefab"), "");
		// The variable points asset loading at the copy. The finally block clears it for later
		// tests.
		Environment.SetEnvironmentVariable("STANDIN_STREAMING_ASSETS_PATH", assets);
		try
		{
			Global.Create();
			DynamicPrefab lamp = ScriptableObject.CreateInstance<DynamicPrefab>();
			lamp.SetPrefab(ResourceLoader.ASSETBUNDLE.AT_ITEMS, "");
			// An empty asset path loads nothing.
			Assert.Null(lamp.LoadDynamicPrefab());

			GameObject holder = new GameObject("Holder");
			holder.SetActive(false);
			DynamicMeshBehaviour dynamic = holder.AddComponent<DynamicMeshBehaviour>();
			dynamic.meshLocalPosition = new Vector3(0f, 1f, 0f);
			dynamic.meshPrefab = new GameObject("Candle");
			// The prefab is scaled to 2 and its flame's emission is off. The loaded child must
			// nonetheless come out at scale one, at the set local position, with emission on.
			dynamic.meshPrefab.transform.localScale = new Vector3(2f, 2f, 2f);
			ParticleSystem flame = new GameObject("Flame").AddComponent<ParticleSystem>();
			flame.transform.SetParent(dynamic.meshPrefab.transform, false);
			flame.enableEmission = false;
			holder.SetActive(true);
			Transform candle = holder.transform.GetChild(0);
			Assert.Equal("Candle(Clone)", candle.name);
			Assert.Equal(new Vector3(0f, 1f, 0f), candle.localPosition);
			Assert.Equal(Vector3.one, candle.localScale);
			Assert.True(candle.GetComponentInChildren<ParticleSystem>().enableEmission);

			lamp.SetPrefab(ResourceLoader.ASSETBUNDLE.AT_ITEMS, "Assets/Items/Lamp.prefab");
			// Reloading replaces the candle. After a frame the holder has one child, the lamp
			// clone.
			dynamic.ReloadMesh(lamp.LoadDynamicPrefab());
			Host.Frame();
			Assert.Equal("Lamp(Clone)", holder.transform.GetChild(0).name);
			Assert.Equal(1, holder.transform.childCount);
			// Disabling the holder removes the loaded child and clears isMeshLoaded.
			holder.SetActive(false);
			Host.Frame();
			Assert.Equal(0, holder.transform.childCount);
			Assert.False(dynamic.isMeshLoaded);
		}
		finally { Environment.SetEnvironmentVariable("STANDIN_STREAMING_ASSETS_PATH", null); }
	}
}
