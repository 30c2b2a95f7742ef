/*
 * Exercises the store, settings, popup, shadow, vehicle, pickup, menu fade and particle code
 * through a scene built by Scene.Build, as xUnit facts. Helpers find objects by name, simulate
 * taps by sending OnClick, step time in fixed 0.02 s frames and capture console output to see
 * which sounds played. The tests share static state: Input.touches, Console.Out, the login and
 * billing flags, and singletons such as GUIManager.instance and Store.me. The constructor resets
 * that state before each test, and parallel runs are turned off for the assembly so that no two
 * tests change it at once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on a new scene from the example, driven as the engine drives it.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so this runs before each one: it clears touches
	/// left by a drag test, logs out, makes billing decline, and only then rebuilds the scene.
	/// </summary>
	public GameTests()
	{
		Input.touches = new Touch[0];
		Facebook.LogOut();
		Billing.answersPaidForTests = false;
		Scene.Build();
	}

	/// <summary>
	/// Tests compare the result with null to check that a component is absent, as in the pickup
	/// test.
	/// </summary>
	static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Uses activeInHierarchy rather than activeSelf, so an object under an inactive parent counts
	/// as hidden.
	/// </summary>
	static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
	static string Text(string name) { return Get<UILabel>(name).text; }
	/// <summary>
	/// Simulates a tap by sending the OnClick message with no argument to the named object.
	/// </summary>
	static void Click(string name) { Engine.Find(name).SendMessage("OnClick", null); }

	/// <summary>
	/// Each frame advances 0.02 s of game time, so Frames(12) is 0.24 s; the timing asserts below
	/// rely on this step.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(0.02f);
	}

	/// <summary>
	/// The Debug.Log stub writes to Console.Out, so redirecting it captures the "Sound: ..." lines;
	/// finally restores the console even when the action throws.
	/// </summary>
	static string Heard(System.Action action)
	{
		TextWriter console = System.Console.Out;
		StringWriter heard = new StringWriter();
		System.Console.SetOut(heard);
		try { action(); } finally { System.Console.SetOut(console); }
		return heard.ToString();
	}

	[Fact]
	public void StoreListsCharactersAndHighlightsTheSelectedSlot()
	{
		// Showing the power-up list first and then the character list checks that the second
		// refresh overwrites the slots the first one filled.
		GUIManager.instance.storeItemIndex = 1;
		GUIManager.instance.storeSelectingPowerUp = true;
		GUIManager.instance.RefreshStoreGUI();
		GUIManager.instance.storeSelectingPowerUp = false;
		GUIManager.instance.RefreshStoreGUI();

		Assert.Equal(new[] { "Runner", "Runs fast", "1000" }, new[] { Text("Item0Title"), Text("Item1Description"), Text("Item2Cost") });
		// Slot 0 is expected with no cost or coin, slot 1 with both, and slot 3 fully hidden, so
		// three characters are listed.
		Assert.False(Active("Item0Cost") || Active("Item0Coin"));
		Assert.True(Active("Item1Cost") && Active("Item1Coin"));
		Assert.Equal("Ninja", Get<UISprite>("Item1Icon").spriteName);
		Assert.False(Active("Item2Icon"));
		Assert.False(Active("Item3"));
		Assert.Equal(Store.me.itemHighlightColour, Get<UISprite>("Item1Background").color);
		Assert.Equal(Store.me.itemDefaultColour, Get<UISprite>("Item0Background").color);
		UIButtonColor button = Get<UIButtonColor>("Item1");
		// Both the hover and the default colour of the selected button are the highlight, so
		// hovering leaves its look unchanged.
		Assert.Equal(new[] { Store.me.itemHighlightColour, Store.me.itemHighlightColour }, new[] { button.hover, button.defaultColor });
	}

	[Fact]
	public void StoreListsPowerUpsAndAClickSelectsAPowerUp()
	{
		GUIManager.instance.storeSelectingPowerUp = true;
		Store.RefreshItems(true);
		Assert.Equal(new[] { "Speed", "300" }, new[] { Text("Item3Title"), Text("Item3Cost") });
		Assert.False(Active("Item3Icon"));

		// Picking a power-up moves the store index to 2 but leaves selectedCharacter at 0, and the
		// preview switches to the power-up's mesh.
		Click("Item2");
		Assert.Equal(2, GUIManager.instance.storeItemIndex);
		Assert.Equal(0, GameManager.instance.selectedCharacter);
		Assert.Equal("Invincibility", Get<MeshFilter>("Preview").mesh.name);
		Assert.Equal(Store.me.itemHighlightColour, Get<UISprite>("Item2Background").color);
	}

	[Fact]
	public void ClickingACharacterSelectsItAndPreviewsIt()
	{
		Store.RefreshItems(false);
		// Only the first captured line is compared, because the click may log more after the tap
		// sound.
		Assert.Equal("Sound: tap", Heard(() => Click("Item2")).Split('\n')[0]);

		Assert.Equal(2, GUIManager.instance.storeItemIndex);
		Assert.Equal(2, GameManager.instance.selectedCharacter);
		Assert.Equal(Store.me.itemHighlightColour, Get<UISprite>("Item2Background").color);
		Assert.Equal(Store.me.itemDefaultColour, Get<UISprite>("Item0Background").color);
		Assert.Equal("Robot_AllAnimations", Get<MeshFilter>("Preview").mesh.name);
	}

	[Fact]
	public void OneFingerDragTurnsThePreviewAndTwoFingersDoNot()
	{
		// A one-finger move with an x delta of 30 turns the preview's yaw to -30; with two fingers
		// the next frame leaves it at -30.
		Touch drag = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30f, 5f) };
		Input.touches = new[] { drag };
		Frames(1);
		Assert.Equal(new Vector3(0f, -30f, 0f), Engine.Find("Preview").transform.rotation.eulerAngles);

		Input.touches = new[] { drag, drag };
		Frames(1);
		Assert.Equal(-30f, Engine.Find("Preview").transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void CoinPacksShowTheirCoinsAndOpenTheConfirmPage()
	{
		// The description and the label follow each pack's coin count: 100 for Pack0, 500 for
		// Pack1.
		Assert.Equal("A pack of 100 coins", Get<StoreIAPItem>("Pack0").description);
		Assert.Equal("500", Text("Pack1Coins"));

		// Opening a pack hides the list and fills the confirm page with that pack's sku, title,
		// text and icon.
		Click("Pack1");
		Assert.True(Active("StoreIAPDescription"));
		Assert.False(Active("StoreIAP"));
		Assert.Equal("coins_large", StoreIAPDescription.me.sku);
		Assert.Equal(new[] { "Large pack", "A pack of 500 coins" }, new[] { Text("DescriptionTitle"), Text("DescriptionText") });
		Assert.Equal("coins", Get<UISprite>("DescriptionIcon").spriteName);
	}

	[Fact]
	public void BuyingAsksBillingAndReturnsToTheList()
	{
		// With billing set to decline, the success callback is not reached; once it answers paid,
		// success is reported before Purchase returns.
		string answer = null;
		CustomManager.Purchase("coins_small", () => answer = "paid", message => answer = message);
		Assert.NotEqual("paid", answer);
		Billing.answersPaidForTests = true;
		CustomManager.Purchase("coins_small", () => answer = "paid", message => answer = message);
		Assert.Equal("paid", answer);

		// Whether the purchase succeeds or not, Buy closes the confirm page and shows the list
		// again.
		foreach (bool paid in new[] { false, true })
		{
			Billing.answersPaidForTests = paid;
			Click("Pack0");
			Click("Buy");
			Assert.False(Active("StoreIAPDescription"));
			Assert.True(Active("StoreIAP"));
		}
	}

	[Fact]
	public void BuyingWithoutBillingShowsThePopupAndBackReturns()
	{
		// Without billing, Buy shows the popup and leaves the confirm page open; only Back returns
		// to the list.
		CustomManager.me.isBillingReady = false;
		Click("Pack0");
		Click("Buy");
		Assert.True(Active("UserMsg"));
		Assert.Equal("Billing is not active", Text("UserMsgText"));
		Assert.True(Active("StoreIAPDescription"));
		Assert.False(Active("StoreIAP"));

		Click("Back");
		Assert.False(Active("StoreIAPDescription"));
		Assert.True(Active("StoreIAP"));
	}

	[Fact]
	public void PopupShowsTheLastTextUntilOK()
	{
		// A second message replaces the first in the same popup rather than queueing it.
		UserMsg.ShowMsg("first");
		UserMsg.ShowMsg("second");
		Assert.True(Active("UserMsg"));
		Assert.Equal("second", Text("UserMsgText"));
		Click("OK");
		Assert.False(Active("UserMsg"));
	}

	[Fact]
	public void SettingsShowAndStoreMusicAndLogout()
	{
		// The stored setting is turned off before the page opens, so the toggle shows it when the
		// page is activated.
		DataManager.SetMusic(false);
		Facebook.LogIn();
		GameObject settings = Engine.Find("Settings");
		settings.SetActive(true);
		Assert.False(Get<UIToggle>("Music").value);
		Assert.True(Active("Logout"));

		Click("Music");
		Assert.True(DataManager.GetMusic());
		Click("Close");
		Assert.False(settings.activeSelf);
		// The toggle is set by hand without storing the value; reopening the page restores true
		// from storage.
		Get<UIToggle>("Music").value = false;
		settings.SetActive(true);
		Assert.True(Get<UIToggle>("Music").value);

		// Logout hides its button, and it stays hidden when the page is opened again while logged
		// out.
		Click("Logout");
		Assert.False(Facebook.isLoggedIn);
		Assert.False(Active("Logout"));
		settings.SetActive(false);
		settings.SetActive(true);
		Assert.False(Active("Logout"));
	}

	[Fact]
	public void ShadowFollowsThePlayerOverTheGround()
	{
		// The player is 0.8 above the ground; the shadow takes the player's x and z, sits at y
		// 0.05, and its scale and alpha come from that height.
		Engine.Find("Player").transform.position = new Vector3(1f, 0.8f, 2f);
		Frames(1);
		Vector3 position = Engine.Find("Shadow").transform.position;
		Assert.Equal(new[] { 1f, 0.05f, 2f }, new[] { position.x, position.y, position.z }, new FloatEq());
		Assert.Equal(0.875f, Engine.Find("ShadowSprite").transform.localScale.x, 3);
		Assert.Equal(0.5f, Get<MeshRenderer>("ShadowSprite").material.GetColor("_Color").a, 3);

		// While the game is inactive the shadow stays at x 1 even though the player moves to x 3.
		GameManager.instance.gameActive = false;
		Engine.Find("Player").transform.position = new Vector3(3f, 0.8f, 2f);
		Frames(1);
		Assert.Equal(1f, Engine.Find("Shadow").transform.position.x, 3);

		GameManager.instance.gameActive = true;
		Engine.Find("Ground").SetActive(false);
		Frames(1);
		Assert.False(Active("ShadowSprite"));
	}

	/// <summary>
	/// Compares floats within 1e-4. GetHashCode returns one constant, so values that are equal
	/// within the tolerance also hash alike.
	/// </summary>
	class FloatEq : IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4f; }
		public int GetHashCode(float value) { return 0; }
	}

	[Fact]
	public void VehiclesSoundMoveFlashAndHonkOnce()
	{
		// The car carries two sources and the truck one, and every one is playing, looping, fully
		// 3D and rolling off linearly.
		AudioSource[] car = Engine.Find("CarSFX").GetComponents<AudioSource>(), truck = Engine.Find("TruckSFX").GetComponents<AudioSource>();
		Assert.Equal(new[] { "car engine", "siren" }, car.Select(s => s.clip.name));
		Assert.Equal("truck engine", truck.Single().clip.name);
		Assert.True(car.Concat(truck).All(s => s.isPlaying && s.loop && s.rolloffMode == AudioRolloffMode.Linear && s.spatialBlend == 1f));
		Assert.Equal(0.8f, car[0].volume);

		// Over 100 frames (2 s), light A is seen both on and off, and A and B are always opposite.
		HashSet<bool> lightsA = new HashSet<bool>();
		for (int i = 0; i < 100; i++)
		{
			Frames(1);
			lightsA.Add(Active("LightsA"));
		}
		Assert.Equal(2, lightsA.Count);
		Assert.NotEqual(Active("LightsA"), Active("LightsB"));
		// The car starts at z 30 and moves 10 units a second for 2 s, so it ends at z 10.
		Assert.Equal(30f - 100 * 10f * 0.02f, Engine.Find("Car").transform.position.z, 3);

		// Both renderers are expected to share a single material instance, not two copies.
		Material[] materials = Engine.Find("Car").transform.GetComponentsInChildren<MeshRenderer>().Select(r => r.material).ToArray();
		Assert.Equal(2, materials.Length);
		Assert.Single(materials.Distinct());
		Assert.NotNull(materials[0]);

		VehicleSFX horn = Get<VehicleSFX>("CarSFX");
		horn.isActivated = true;
		// Two horn messages give only one "Sound: horn" line, and hasHonked is set after the
		// first.
		string heard = Heard(() => { horn.gameObject.SendMessage("SoundHorn", null); horn.gameObject.SendMessage("SoundHorn", null); });
		Assert.Equal("Sound: horn" + System.Environment.NewLine, heard);
		Assert.True(horn.hasHonked);
	}

	[Fact]
	public void PickupsBecomeAMatchingPowerUpOrAGem()
	{
		// The expected mesh name for each power-up type.
		Dictionary<PowerUpTypes, string> meshes = new Dictionary<PowerUpTypes, string>
		{
			{ PowerUpTypes.CoinMagnet, "CoinMagnet" }, { PowerUpTypes.DoubleCoin, "CoinMultiplier" },
			{ PowerUpTypes.Invincibility, "Invulnerability" }, { PowerUpTypes.SpeedIncrease, "SpeedBoost" }
		};
		HashSet<string> seen = new HashSet<string>();
		// Ten fixed seeds each rebuild the scene. Each of the five pickups must be either an
		// enabled power-up with no coin and the matching mesh, or an enabled coin with the Diamond
		// mesh.
		for (int seed = 0; seed < 10; seed++)
		{
			Random.InitState(seed);
			Scene.Build();
			Frames(1);
			for (int i = 0; i < 5; i++)
			{
				PowerUpObject power = Get<PowerUpObject>("Pickup" + i);
				CoinObject coin = Get<CoinObject>("Pickup" + i);
				string mesh = Get<MeshFilter>("Pickup" + i).mesh.name;
				seen.Add(mesh);
				Assert.True(power == null ? coin.enabled && mesh == "Diamond" : power.enabled && coin == null && meshes[power.powerUpType] == mesh);
			}
		}
		// Five names means the four power-up meshes and Diamond all appeared across the seeds.
		Assert.Equal(5, seen.Count);
	}

	[Fact]
	public void MenuBackgroundFadesInAndOut()
	{
		UITexture texture = Get<UITexture>("MenuTexture");
		MenuBackground.Show();
		Assert.True(Active("MenuTexture"));
		// Show starts the fade at alpha 0; after 12 frames (0.24 s) the alpha is between 0.9 and
		// 0.99.
		Assert.Equal(0f, texture.alpha);
		Frames(12);
		Assert.InRange(texture.alpha, 0.9f, 0.99f);
		// A second Show and one frame leave alpha at 1, with no iTween component left on the
		// object.
		MenuBackground.Show();
		Frames(1);
		Assert.Equal(1f, texture.alpha);
		Assert.Null(Get<iTween>("MenuBackground"));

		// Halfway through hiding, the alpha is between 0.5 and 0.6 and the texture is still
		// active; it becomes inactive only once the fade ends.
		MenuBackground.Hide();
		Frames(6);
		Assert.InRange(texture.alpha, 0.5f, 0.6f);
		Assert.True(Active("MenuTexture"));
		Frames(7);
		Assert.False(Active("MenuTexture"));
	}

	[Fact]
	public void MeshParticlesTakeEachMeshAsAState()
	{
		Mesh tri = Get<MeshFilter>("Tri").mesh, quad = Get<MeshFilter>("Quad").mesh;
		int systems = PlaygroundC.particlesQuantity;
		PlaygroundParticlesC made = MeshParticles.CreateMeshParticles(new[] { tri, quad }, new[] { Scene.texture, Scene.texture }, null, "Sparks",
			Vector3.zero, Quaternion.identity, 2f, new[] { Vector3.zero, new Vector3(5f, 0f, 0f) }, new Material());

		// Each call registers one new particle system, and each mesh becomes a state named by its
		// index.
		Assert.Equal(systems + 1, PlaygroundC.particlesQuantity);
		Assert.Equal(new[] { "State 0", "State 1" }, made.states.Select(s => s.stateName));
		Assert.Equal(new Vector3(7f, 2f, 0f), made.states[1].position[1]);
		Assert.Equal(new Color32(0, 255, 0, 255), made.states[1].color[1]);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[8];
		Assert.Equal(5, made.shurikenParticleSystem.GetParticles(particles));
		Assert.Equal(made.states[0].position[0], particles[3].position);
		Assert.Equal(made.states[0].color[1], particles[4].startColor);
		// Largest returns the index of the first largest value, so {3, 5, 5} gives 1, not 5 and
		// not 2.
		Assert.Equal(1, PlaygroundC.Largest(new[] { 3, 5, 5 }));

		// A state added without a texture gets white vertex colours, and one added with a texture
		// gets colours read from it.
		MeshParticles.Add(made, tri, 1f, Vector3.one, "Plain", null);
		MeshParticles.Add(made, tri, Scene.texture, 1f, Vector3.one, "Textured", null);
		Assert.Equal(new[] { "Plain", "Textured" }, made.states.Skip(2).Select(s => s.stateName));
		Assert.Equal(new Color32(255, 255, 255, 255), made.states[2].color[0]);
		Assert.Equal(new Color32(255, 0, 0, 255), made.states[3].color[0]);
		Assert.Equal(new Vector3(2f, 2f, 1f), made.states[3].position[1]);
	}

	[Fact]
	public void PlaygroundCacheCloneCopiesEveryArrayButInitialVelocities()
	{
		// Reflection fills every public field with a two-element array, so each field must be an
		// array type, because GetElementType gives null otherwise.
		PlaygroundCache cache = new PlaygroundCache();
		foreach (var field in typeof(PlaygroundCache).GetFields())
		{
			field.SetValue(cache, System.Array.CreateInstance(field.FieldType.GetElementType(), 2));
		}
		cache.size[1] = 3f;
		// A null array must stay null in the clone rather than be created.
		cache.emission = null;
		PlaygroundCache clone = cache.Clone();

		Assert.Equal(cache.size, clone.size);
		Assert.Null(clone.emission);
		Assert.Null(clone.initialVelocity);
		Assert.Null(clone.initialLocalVelocity);
		// Because && binds before ||, this keeps every field except emission and the initial ones,
		// but adds initialRotation back; each must be a separate array with equal contents.
		foreach (var field in typeof(PlaygroundCache).GetFields().Where(f => f.Name != "emission" && !f.Name.StartsWith("initial") || f.Name == "initialRotation"))
		{
			Assert.NotSame(field.GetValue(cache), field.GetValue(clone));
			Assert.Equal((System.Collections.IEnumerable)field.GetValue(cache), (System.Collections.IEnumerable)field.GetValue(clone));
		}
	}
}
