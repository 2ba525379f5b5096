// The game's two scenes and their prefabs, laid out in code as loading the scene files would:
// objects, components and the inspector fields that the scripts read. Blank objects stand in for art.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
	// What InternetChecker checks: the program's argument, else a closed port on this machine.
	public static string Server = "http://127.0.0.1:9/";

	// Materials are assets: they outlive scene loads and keep the colours that scripts give them.
	static readonly Material treeMaterial = new Material { color = new Color(0.2f, 0.6f, 0.2f, 1) }, firMaterial = new Material();

	/// <summary>
	/// The names are what the scripts load: StartSceneManager loads "Game" and LoadLevelManager
	/// reloads the active scene by its name, so renaming one here without them breaks those loads.
	/// </summary>
	public static void Register()
	{
		Host.Scene("Start", Start);
		Host.Scene("Game", Game);
	}

	/// <summary>
	/// Parenting comes before localPosition, so x, y and z are relative to the parent, and they are
	/// world coordinates when parent is null. SetActive runs last, so an object made with active
	/// false still gets its place first and only starts out inactive.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text = "")
	{
		var go = New(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>
	/// Gives a cube of side size, so Box(zone, 2, true) is a 2-unit trigger cube. Game resizes the
	/// ground's box afterwards through the returned collider.
	/// </summary>
	static BoxCollider Box(GameObject go, float size = 1, bool trigger = false)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The unit collider is what Program's click command checks: if it is disabled, that command
	/// refuses the click.
	/// </summary>
	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		var go = New(name, parent, active: active);
		Box(go);
		return go;
	}

	/// <summary>
	/// id must equal a purchase manager's idPurchase in Game, for example "Continue Game" on both
	/// continue buttons and on ContinueGameManager. Consumable is true only for the second chance
	/// and the continues. The children are named after the button, as in ContinueBut0Price.
	/// </summary>
	static GameObject Buy(string name, GameObject parent, string id, bool consumable = false, bool active = true)
	{
		var go = Button(name, parent, active);
		var but = go.AddComponent<BuyBut>();
		but.idPurchase = id;
		but.isConsumable = consumable;
		but.priceLabel = Label(name + "Price", go);
		but.icon = New(name + "Icon", go);
		return go;
	}

	/// <summary>
	/// Tag "barrier" is what PlayerCollisionManager tests to end a run, and PoolManager finds
	/// prefabs by name, so the name given here is the one CreateObj must be called with.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		var go = New(name);
		go.tag = tag;
		Box(go);
		Host.Prefab(go);
		return go;
	}

	static void Start()
	{
		var services = New("Services");
		services.AddComponent<DontDestroyOnLoad>();
		services.AddComponent<IAP>();
		// Read when the Start scene is built, which is after Program has set Server from its
		// argument.
		services.AddComponent<InternetChecker>().Server = Server;
		// The message is a child of Services with a clickable CloseMessageBut inside it. It is
		// registered as a prefab and handed to NoInternetMessageManager as messagePrefab.
		var message = Label("NoInternetMessage", services, "No internet connection");
		Button("CloseMessageBut", message).AddComponent<CloseMessageBut>();
		message.AddComponent<DontDestroyOnLoad>();
		Host.Prefab(message);
		services.AddComponent<NoInternetMessageManager>().messagePrefab = message;
		services.AddComponent<AudioSource>();
		var sound = services.AddComponent<SoundManager>();
		sound.tap = new AudioClip("tap");
		sound.lose = new AudioClip("lose");
		sound.rain = new AudioClip("rain");
		sound.thunder = new[] { new AudioClip("thunder") };
		sound.animalKill = new AudioClip("animalKill");
		services.AddComponent<InitSceneLoader>();
		services.AddComponent<CrossManager>();
		New("StartSceneManager").AddComponent<StartSceneManager>();
		Button("RemoveAdsStartSceneBut", null).AddComponent<RemoveAdsStartSceneBut>();
	}

	static void Game()
	{
		// Camera looking along +z, with its mask in front.
		var cam = New("Camera", z: -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<BloomOptimized>();
		cam.AddComponent<BloomManager>();
		// Local z 1 under the camera at z -10 puts the mask at world z -9, between the camera and
		// the ground at z 5.
		var mask = New("Mask", cam, z: 1);
		mask.AddComponent<MeshRenderer>();
		cam.AddComponent<CameraMaskManager>().mask = mask;
		var ground = New("Ground", z: 5);
		// The box is 8 wide and 20 high, so it spans x from -4 to 4, where the border generation
		// points sit.
		Box(ground).size = new Vector3(8, 20, 1);

		// Menus.
		var mainMenu = New("MainMenu");
		var play = Button("PlayBut", mainMenu);
		play.AddComponent<PlayBut>().playLabel = Label("PlayLabel", play, "Play");
		var scale = play.AddComponent<ButtonScaleManager>();
		// PlayBut scales between 1 and 1.1, and RemoveAdsBut below scales between 1 and 1.2.
		scale.minScale = Vector3.one;
		scale.maxScale = Vector3.one * 1.1f;
		// The logo sits 200 up, and LogoManager grows it from zero to its scale of 1.
		New("Logo", mainMenu, y: 200).AddComponent<LogoManager>();
		var anim = mainMenu.AddComponent<AnimManager>();
		anim.elem_0 = New("AnimElem0", mainMenu, -100, -200);
		anim.elem_1 = New("AnimElem1", mainMenu, 100, -200);
		var removeAds = Button("RemoveAdsBut", mainMenu);
		removeAds.AddComponent<RemoveAdsBut>();
		var removeAdsAnim = removeAds.AddComponent<RemoveAdsAnim>();
		removeAdsAnim.minScale = Vector3.one;
		removeAdsAnim.maxScale = Vector3.one * 1.2f;
		var restore = Button("RestorePurchasesBut", mainMenu);
		restore.AddComponent<RestorePurchasesBut>().textLabel = Label("RestoreLabel", restore);
		// Both start hidden. NescManager shows its menu, and on GameStateManager.gameActive it
		// hides that menu again and shows MainMenu through MenuManager.
		var gameMenu = New("GameMenu", active: false);
		var nescMenu = New("NescMenu", active: false);
		Buy("SecondChanceBut", nescMenu, "Your Second Chance", true);
		Buy("InfiniteBut", nescMenu, "Infinite Chances + No Ads");

		// Game over: both menus with their timers, the save menus, the finish text.
		var gameoverMenu0 = New("GameoverMenu0", active: false);
		var gameoverMenu1 = New("GameoverMenu1", active: false);
		var menu0 = New("Menu0", active: false);
		var menu1 = New("Menu1", active: false);
		var menu2 = New("Menu2", active: false);
		Label("GameOverLabel", menu2, "Game over");

		var managers = New("Managers");
		managers.AddComponent<GameManager>().menu = gameMenu;
		managers.AddComponent<GameStateManager>();
		var score = managers.AddComponent<ScoreManager>();
		// ScoreManager takes arrays, which have one element each here; the UITexture is added to
		// that element afterwards, through the array.
		score.thisProgressObj = new[] { New("ProgressBar", gameMenu) };
		score.bestProgressObj = new[] { New("BestBar", mainMenu) };
		score.thisProgressObj[0].AddComponent<UITexture>();
		score.bestProgressObj[0].AddComponent<UITexture>();
		score.percentLabel = new[] { Label("PercentLabel", mainMenu) };
		// SaveSeasonManager and SaveProgressManager read PlayerPrefs in Awake. Unity runs every
		// Awake before any Start, so their values are ready for SeasonManager's Start whatever the
		// order of components here.
		managers.AddComponent<SeasonManager>();
		managers.AddComponent<SaveSeasonManager>();
		managers.AddComponent<SaveProgressManager>();
		managers.AddComponent<TimeScaleManager>();
		managers.AddComponent<LoadLevelManager>();
		managers.AddComponent<ESCManager>();
		managers.AddComponent<KeyboardManager>();
		managers.AddComponent<FpsManager>();
		managers.AddComponent<MenuManager>().menu = mainMenu;
		managers.AddComponent<NescManager>().menu = nescMenu;
		var over = managers.AddComponent<GameOverManager>();
		over.gameoverMenu_0 = gameoverMenu0;
		over.gameoverMenu_1 = gameoverMenu1;
		over.menu_0 = menu0;
		over.menu_1 = menu1;
		over.menu_2 = menu2;
		over.finishText = Label("FinishText", null, "The end");
		// Starts hidden, as does AutoFinishText below.
		over.finishText.SetActive(false);
		// One timer label for each game over menu, in menu order.
		over.timerLabel = new[] { Label("TimerLabel0", gameoverMenu0), Label("TimerLabel1", gameoverMenu1) };
		Buy("ContinueBut0", gameoverMenu0, "Continue Game", true);
		Buy("InfiniteBut0", gameoverMenu0, "Infinite Chances + No Ads");
		Buy("ContinueBut1", gameoverMenu1, "Continue Game", true);
		// The three save buttons start inactive and belong to GameOverManager.
		// SaveSeasonManager.ActiveMode saves the season before the active one. The ids keep the
		// order spring, summer, autumn, the same order as the array given to
		// SeasonSavePurchaseComplete.
		over.saveSpringBut = Buy("SaveSpringBut", menu0, "Save Season Spring", active: false);
		over.saveSummerBut = Buy("SaveSummerBut", menu0, "Save Season Summer", active: false);
		over.saveAutumnBut = Buy("SaveAutumnBut", menu0, "Save Season Autumn", active: false);
		Buy("ProgressSaveBut", menu1, "Progress Save");
		var autoReload = managers.AddComponent<GameOverAutoReloadManager>();
		autoReload.menu = New("AutoReloadMenu", active: false);
		autoReload.finishText = Label("AutoFinishText", null, "The end");
		autoReload.finishText.SetActive(false);
		managers.AddComponent<ContinueGameManager>().idPurchase = "Continue Game";
		managers.AddComponent<InfinitiGamePurchaseComplete>().idPurchase = "Infinite Chances + No Ads";
		managers.AddComponent<OneGamePurchaseComplete>().idPurchase = "Your Second Chance";
		managers.AddComponent<ProgressSavePurchaseComplete>().idPurchase = "Progress Save";
		managers.AddComponent<SeasonSavePurchaseComplete>().idPurchase = new[] { "Save Season Spring", "Save Season Summer", "Save Season Autumn" };

		// The player steers along x; the dragon trails its first point, which follows the player.
		var player = New("Player");
		// A trigger with a Rigidbody: Unity raises OnTriggerEnter only when one of the two
		// colliders has a Rigidbody, and the barrier prefabs have none.
		Box(player, trigger: true);
		player.AddComponent<Rigidbody>();
		player.AddComponent<PlayerController>().cam = cam;
		player.AddComponent<PlayerCollisionManager>();
		var dragon = New("Dragon", y: -2);
		var model = New("DragonModel", dragon);
		var head = New("Head", model);
		head.AddComponent<DragonAnimManager>();
		var segments = new List<GameObject>();
		// Segment1 to Segment3 sit at local z -1, -2 and -3 behind the head, in the order
		// FollowMeManager receives them.
		for (int i = 1; i <= 3; i++) segments.Add(New("Segment" + i, model, z: -i));
		head.AddComponent<FollowMeManager>().followers = segments;
		// At local y 1 under Dragon at y -2, FirstPoint starts at world y -1. It follows the
		// player, and DragonModel turns toward it.
		var firstPoint = New("FirstPoint", dragon, y: 1);
		firstPoint.AddComponent<FollowToTarget>().target = player;
		model.AddComponent<FollowToRotationTarget>().target = firstPoint;
		var explosion = New("Explosion", dragon);
		explosion.AddComponent<ParticleSystem>();
		var kill = dragon.AddComponent<DragonKillEffectManager>();
		kill.dragonObj = model;
		kill.explosion = explosion;
		dragon.AddComponent<DragonManager>().firstPoint = firstPoint;

		// The world rolls about z; its pieces come from the pool, borders tagged "barrier".
		var border = Prefab("Border", "barrier");
		// Animal is the only untagged piece and its collider is a trigger, so meeting it does not
		// end the run.
		var animal = Prefab("Animal");
		animal.GetComponent<BoxCollider>().isTrigger = true;
		animal.AddComponent<Rigidbody>();
		var animalKill = animal.AddComponent<AnimalKillManager>();
		animalKill.animalObj = New("AnimalBody", animal);
		animalKill.particelSystem = New("AnimalParticles", animal);
		animalKill.particelSystem.AddComponent<ParticleSystem>();
		var tree = Prefab("Tree", "barrier");
		var fir = Prefab("Fir", "barrier");
		var rock = Prefab("Rock", "barrier");
		// Lightning is not built with Prefab, so it has no collider or tag and is not in the pool
		// list. EffectGenerationManager gets it directly.
		var lightning = New("Lightning");
		lightning.AddComponent<Rigidbody>();
		Host.Prefab(lightning);
		// Pool entries match by name, so these names are the ones to ask CreateObj for.
		managers.AddComponent<PoolManager>().prefabs = new[] { border, animal, tree, fir, rock };

		var world = New("World");
		var borders = world.AddComponent<GenerationBorderManager>();
		borders.prefabs = new[] { border };
		borders.parentObj = borders.controller = world;
		// The border points at x -4 and 4 line up with the ground's edges. The animal and winter
		// points sit inside them, at 3.5 and -3.5.
		borders.generationPoint_l = New("BorderPointLeft", x: -4);
		borders.generationPoint_r = New("BorderPointRight", x: 4);
		var animals = world.AddComponent<AnimalGenerationManager>();
		animals.generationPoint_c = New("AnimalPoint", x: 3.5f);
		animals.parentGeneration = world;
		animals.prefabs = new[] { animal };
		var winter = managers.AddComponent<WinterManager>();
		winter.matTree_0 = treeMaterial;
		winter.matFir = firMaterial;
		winter.parentObj = world;
		winter.generationPoint = New("WinterPoint", x: -3.5f);
		winter.tree_0 = new[] { tree };
		winter.tree_1 = new[] { fir };
		winter.otherBarrier = new[] { rock };
		var effects = managers.AddComponent<EffectGenerationManager>();
		var shot = New("LightningPoint", null, -6, 3);
		// Turned 90 degrees about y, so its forward axis points along +x, from x -6 toward the
		// middle.
		shot.transform.eulerAngles = new Vector3(0, 90, 0);
		effects.pointGenerationLightingShot = new[] { shot };
		effects.prefabsLightingShot = new[] { lightning };

		// What reaches the bottom of the roll goes back to the pool.
		var zone = New("KillZone", y: -4);
		// A 2-unit trigger cube 4 below the player's start. It has its own Rigidbody, so it gets
		// trigger contacts even from pooled pieces that have none.
		Box(zone, 2, true);
		zone.AddComponent<Rigidbody>();
		zone.AddComponent<DestroyLevelManager>();
	}
}
