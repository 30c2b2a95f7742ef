// Builds in code the scene that the engine would load: every object is made under an inactive
// root and wired, then the root is activated, so Awake and OnEnable see the fields set.
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// The ground is put on this layer, and the shadow's mask selects it: 1 &lt;&lt; 8 = 256.
	/// </summary>
	public const int GroundLayer = 8;
	/// <summary>
	/// Shared with the particles command, which colours every shape from it.
	/// </summary>
	public static Texture2D texture;
	/// <summary>
	/// Set by Build, and read by Vehicle, which therefore works only during Build.
	/// </summary>
	static Transform root;

	public static void Build()
	{
		// Empties the engine's object list and timers, so a second Build does not leave old
		// objects for Find to hit first.
		Engine.Clear();
		GameObject scene = new GameObject("Scene");
		// With the root inactive, AddComponent does not wake anything; every Awake and OnEnable
		// waits until the root is activated below, after all the fields are set.
		scene.SetActive(false);
		root = scene.transform;
		texture = new Texture2D(2, 2);
		// With MakeMesh's uvs, vertex 0 (uv 0,0) picks red, vertex 1 (1,0) green, vertex 2 (0,1)
		// blue and vertex 3 (1,1) white, because a uv of 1 is clamped to the last pixel.
		texture.SetPixel(0, 0, new Color(1f, 0f, 0f, 1f));
		texture.SetPixel(1, 0, new Color(0f, 1f, 0f, 1f));
		texture.SetPixel(0, 1, new Color(0f, 0f, 1f, 1f));
		texture.SetPixel(1, 1, Color.white);

		// All managers share one object: AudioManager plays through GetComponent<AudioSource>, so
		// the AudioSource must sit beside it.
		GameObject managers = Make("GameManager", root);
		GameManager game = managers.AddComponent<GameManager>();
		game.gameActive = true;
		GUIManager gui = managers.AddComponent<GUIManager>();
		StaticData data = managers.AddComponent<StaticData>();
		managers.AddComponent<AudioSource>();
		// Indexed by the SoundEffects enum, so the order must match it; GUITapSoundEffect is 0.
		managers.AddComponent<AudioManager>().soundEffects = new[] { Clip("tap") };
		CustomManager custom = managers.AddComponent<CustomManager>();
		custom.engineVolume = 0.8f;
		custom.sfxCarEngine = Clip("car engine");
		custom.sfxTruckEngine = Clip("truck engine");
		custom.sfxSiren = Clip("siren");
		custom.sfxHorn = Clip("horn");
		custom.meshPickupCoinMagnet = MakeMesh("CoinMagnet", 4);
		custom.meshPickupCoinMultiplier = MakeMesh("CoinMultiplier", 4);
		custom.meshPickupInvulnerability = MakeMesh("Invulnerability", 4);
		custom.meshPickupSpeedBoost = MakeMesh("SpeedBoost", 4);
		custom.meshPickupDiamond = MakeMesh("Diamond", 4);
		// Parallel to skuPrices: GetSKUPrice("coins_large") finds index 1 and returns 500.
		custom.skus = new[] { "coins_small", "coins_large" };
		custom.skuPrices = new[] { 100, 500 };

		Transform prefabs = Make("Prefabs", root).transform;
		// The Prefabs object stays inactive after the root is activated, so the prefabs never wake
		// and are never updated by Frame.
		prefabs.gameObject.SetActive(false);
		string[] characters = { "Runner", "Ninja", "Robot" };
		// The character arrays are parallel and indexed alike; characterCount is the prefab count,
		// 3.
		data.characterPrefab = characters.Select(c => Prefab(c + "_AllAnimations", prefabs)).ToArray();
		data.characterTitle = characters;
		data.characterDescription = new[] { "Runs", "Runs fast", "Runs far" };
		data.characterCost = new[] { 0, 250, 1000 };
		// In the order of PowerUpTypes, so a power-up's enum value indexes these arrays.
		string[] powerUps = { "CoinMagnet", "DoubleCoin", "Invincibility", "SpeedIncrease" };
		data.powerUpPrefab = powerUps.Select(p => Prefab(p, prefabs)).ToArray();
		data.powerUpTitle = new[] { "Coin magnet", "Double coin", "Invincibility", "Speed" };
		data.powerUpDescription = new[] { "Pulls coins in", "Coins count twice", "Nothing hurts", "Runs faster" };
		data.powerUpCost = new[] { 100, 150, 200, 300 };
		data.totalPowerUpLevels = 5;
		UIAtlas atlas = Make("Atlas", root).AddComponent<UIAtlas>();
		foreach (string sprite in new[] { "Runner", "Ninja", "CoinMagnet", "DoubleCoin", "Invincibility", "coins" })
		{
			// UIAtlas.GetSprite finds sprites by name here and gives null for any name not added.
			atlas.spriteList.Add(new UISpriteData { name = sprite });
		}

		Store store = Make("Store", root).AddComponent<Store>();
		store.itemHighlightColour = new Color(1f, 0.8f, 0f, 1f);
		store.itemDefaultColour = Color.white;
		store.storeBuyButtonLabel = Add<UILabel>("BuyLabel", store.transform);
		store.storeBuyPriceLabel = Add<UILabel>("BuyPrice", store.transform);
		store.storeReset = Make("StoreReset", store.transform);
		for (int i = 0; i < 4; i++)
		{
			StoreItem item = Add<StoreItem>("Item" + i, store.transform);
			item.background = Add<UISprite>(item.name + "Background", item.transform);
			item.title = Add<UILabel>(item.name + "Title", item.transform);
			item.description = Add<UILabel>(item.name + "Description", item.transform);
			item.cost = Add<UILabel>(item.name + "Cost", item.transform);
			item.coin = Add<UISprite>(item.name + "Coin", item.transform);
			item.icon = Add<UISprite>(item.name + "Icon", item.transform);
			item.icon.atlas = atlas;
			item.button = item.gameObject.AddComponent<UIButtonColor>();
			store.items.Add(item);
		}
		gui.storeItemPreview = Make("Preview", root);
		// RefreshStoreItem writes this MeshFilter's mesh, so the preview needs one.
		gui.storeItemPreview.AddComponent<MeshFilter>();

		StoreIAP iap = Add<StoreIAP>("StoreIAP", root);
		for (int i = 0; i < 2; i++)
		{
			StoreIAPItem pack = Add<StoreIAPItem>("Pack" + i, iap.transform);
			// Each pack takes its sku from the manager's list, so its coins come from the same
			// index of skuPrices.
			pack.sku = custom.skus[i];
			// A format string with one slot.
			pack.description = "A pack of {0} coins";
			pack.title = Add<UILabel>(pack.name + "Title", pack.transform);
			pack.title.text = i == 0 ? "Small pack" : "Large pack";
			pack.icon = Add<UISprite>(pack.name + "Icon", pack.transform);
			pack.icon.spriteName = "coins";
			pack.coins = Add<UILabel>(pack.name + "Coins", pack.transform);
		}
		StoreIAPDescription page = Add<StoreIAPDescription>("StoreIAPDescription", root);
		page.title = Add<UILabel>("DescriptionTitle", page.transform);
		page.description = Add<UILabel>("DescriptionText", page.transform);
		page.icon = Add<UISprite>("DescriptionIcon", page.transform);
		// A click command sent to the Back or Buy object reaches these handlers through UIButton's
		// OnClick.
		Button("Back", page.transform, page.OnBackClick);
		Button("Buy", page.transform, page.OnBuyClick);
		UserMsg popup = Add<UserMsg>("UserMsg", root);
		popup.msg = Add<UILabel>("UserMsgText", popup.transform);
		Button("OK", popup.transform, popup.OnOKClick);

		Settings settings = Add<Settings>("Settings", root);
		custom.pnlSettings = settings.gameObject;
		settings.chkMusic = Add<UIToggle>("Music", settings.transform);
		settings.chkMusic.onChange = settings.chkMusic_Clicked;
		settings.btnFacebookLogout = Button("Logout", settings.transform, settings.btnFacebookLogoutClicked);
		settings.btnClose = Button("Close", settings.transform, settings.btnCloseClicked);

		// The player stands at y 0.8; the ground box centred at -0.5 with height 1 has its top at
		// 0.
		game.character = Add<PlayerController>("Player", root).gameObject;
		game.character.transform.position = new Vector3(0f, 0.8f, 0f);
		GameObject ground = Make("Ground", root);
		ground.layer = GroundLayer;
		ground.transform.position = new Vector3(0f, -0.5f, 0f);
		// 10 wide, 1 tall and 100 long, centred on the ground object.
		ground.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 100f);
		PlayerShadow shadow = Add<PlayerShadow>("Shadow", root);
		shadow.mask = new LayerMask { value = 1 << GroundLayer };
		shadow.shadow = Make("ShadowSprite", shadow.transform);
		shadow.shadow.AddComponent<MeshRenderer>().material = new Material { name = "Shadow" };

		Vehicle("Car", new Vector3(0f, 0f, 30f), false);
		// Only the car, not the truck, gets flashing lights.
		Vehicle("Truck", new Vector3(2f, 0f, 40f), true);

		for (int i = 0; i < 5; i++)
		{
			GameObject pickup = Make("Pickup" + i, root);
			// Five pickups in a row, x from -2 to 2, at z 10.
			pickup.transform.position = new Vector3(i - 2f, 0.5f, 10f);
			pickup.AddComponent<MeshFilter>();
			// Disabled while the root is inactive, so the enabled setter makes no OnDisable call,
			// and on activation Turn skips their OnEnable.
			pickup.AddComponent<CoinObject>().enabled = false;
			pickup.AddComponent<PowerUpObject>().enabled = false;
			pickup.AddComponent<RandomPickup>();
		}

		MenuBackground menu = Add<MenuBackground>("MenuBackground", root);
		menu.texture = Add<UITexture>("MenuTexture", menu.transform);

		// Shapes for the particles command; Quad's x of 5 becomes its state's offset, so
		// "particles P 1 Tri Quad" gives one state at the origin and one shifted by (5, 0, 0).
		Make("Tri", root).AddComponent<MeshFilter>().mesh = MakeMesh("Tri", 3);
		GameObject quad = Make("Quad", root);
		quad.transform.position = new Vector3(5f, 0f, 0f);
		quad.AddComponent<MeshFilter>().mesh = MakeMesh("Quad", 5);

		// Activation walks the tree depth first in the order the objects were added, waking each
		// object (Awake, then OnEnable) before its children, so the managers' statics are set
		// first.
		scene.SetActive(true);
		foreach (string hidden in new[] { "Settings", "UserMsg", "StoreIAPDescription", "MenuTexture" })
		{
			// These are hidden only after activation, so they still run Awake and set their
			// statics; they then get OnDisable.
			Engine.Find(hidden).SetActive(false);
		}
	}

	static GameObject Make(string name, Transform parent)
	{
		GameObject made = new GameObject(name);
		// The GameObject constructor has already added the object to the engine's list, so setting
		// the parent here only links it into the hierarchy.
		made.transform.parent = parent;
		return made;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static UIButton Button(string name, Transform parent, System.Action onClick)
	{
		UIButton button = Add<UIButton>(name, parent);
		button.onClick = onClick;
		return button;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Blank art: a mesh of the given number of vertices along x, each with a uv.
	/// </summary>
	static Mesh MakeMesh(string name, int vertexCount)
	{
		// Vertex i sits at (i, i % 2, 0), a zigzag along x, and its uv cycles (0,0), (1,0), (0,1),
		// (1,1) every four vertices: vertex 5 is at (5, 1, 0) with uv (1, 0).
		return new Mesh
		{
			name = name,
			vertices = Enumerable.Range(0, vertexCount).Select(i => new Vector3(i, i % 2, 0f)).ToArray(),
			uv = Enumerable.Range(0, vertexCount).Select(i => new Vector2(i % 2, i / 2 % 2)).ToArray()
		};
	}

	static GameObject Prefab(string name, Transform parent)
	{
		GameObject prefab = Make(name, parent);
		// Each prefab carries a four-vertex mesh named after it, which the store preview copies.
		prefab.AddComponent<MeshFilter>().mesh = MakeMesh(name, 4);
		return prefab;
	}

	static void Vehicle(string name, Vector3 position, bool isTruck)
	{
		// A vehicle is a body with a renderer, a child cab with its own renderer, and the sound
		// behaviour on a further child.
		GameObject body = Make(name, root);
		body.transform.position = position;
		body.AddComponent<MeshRenderer>();
		Make(name + "Cab", body.transform).AddComponent<MeshRenderer>();
		VehicleSFX sfx = Add<VehicleSFX>(name + "SFX", body.transform);
		sfx.isTruck = isTruck;
		sfx.isMoving = true;
		sfx.forwardSpeed = 10f;
		sfx.materialOptions.Add(new Material { name = "Red" });
		sfx.materialOptions.Add(new Material { name = "Blue" });
		if (!isTruck)
		{
			sfx.hasFlashingLights = true;
			sfx.lightsA = Make("LightsA", sfx.transform);
			sfx.lightsB = Make("LightsB", sfx.transform);
		}
	}
}
