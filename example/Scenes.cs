/*
 * Builds in code the object trees that the game's scripts expect for each scene and prefab, wiring
 * each script's fields to freshly made objects. Register must run before the first scene load. It
 * builds every prefab at once through Engine.RegisterPrefab and stores the scene builders, which
 * the engine runs each time that scene loads. The helpers Obj, Add, Sprite, Box and MainCamera
 * make the objects, and any position given to them is local to the parent. The shared Loading
 * prefab is kept in a field so the start, level choice and level scenes can hand it to their
 * controls.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of what the Unity editor would hold: the scenes and prefabs that the scripts load,
/// built in code with the plainest objects that each script reaches for. There is no art.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The Loading prefab built by Register; null until Register runs, and the scene builders read
	/// it only when their scene loads.
	/// </summary>
	static GameObject loading;

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		// The parent is set before localPosition so x, y, z stay relative to the parent; with no
		// parent they are world coordinates.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
		// Each call makes a new object holding only T, named after the field it fills.
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static tk2dSprite Sprite(string name, Transform parent = null) {
		tk2dSprite sprite = Add<tk2dSprite>(name, parent);
		sprite.gameObject.AddComponent<Renderer>();
		return sprite;
	}

	static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Camera MainCamera() {
		GameObject g = Obj("MainCamera", null, 0, 0, -10);
		// The tag is how Camera.main finds this camera; the AudioSource is the one the Setting
		// scene takes as its background music.
		g.tag = "MainCamera";
		g.AddComponent<AudioSource>();
		return g.AddComponent<Camera>();
	}

	/// <summary>Registers every scene and prefab that the scripts load.</summary>
	public static void Register() {
		// RegisterPrefab runs its builder right away, so this object is made once and shared by
		// every scene that uses it.
		loading = Engine.RegisterPrefab("Loading", () => Add<LoadingWidgetControl>("Loading").gameObject);
		Engine.RegisterPrefab("Prefab/WinMenu", WinMenu);
		Engine.RegisterPrefab("housead", () => {
			GameObject root = Obj("housead");
			Transform t = root.transform;
			// Each pass makes the next name a child of the one before, giving
			// housead/panel/anchor/grid with houseadnew inside grid.
			foreach (string name in new[] { "panel", "anchor", "grid" }) t = Obj(name, t).transform;
			Add<houseadnew>("houseadnew", t);
			return root;
		});
		Engine.RegisterPrefab("Prefab/Tractor", Tractor);
		// Scene builders are only stored here; the engine runs one on every load of its scene, so
		// that scene's objects are made anew each time.
		Engine.RegisterScene("StartSurface", StartSurface);
		Engine.RegisterScene("Setting", () => {
			SettingControl setting = Add<SettingControl>("SettingControl");
			setting.bg_Music = MainCamera().audio;
			setting.inShow = true;
			setting.b_music = Add<tk2dUIToggleButton>("b_music");
			setting.b_sound = Add<tk2dUIToggleButton>("b_sound");
			setting.b_Goback = Add<tk2dUIItem>("b_Goback");
		});
		Engine.RegisterScene("Help", () => {
			MainCamera();
			Add<HelpControl>("HelpControl");
			DisplayWidgetsControl display = Add<DisplayWidgetsControl>("DisplayWidgetsControl");
			// Three pages as children of the display control, with a single button.
			display.widgets = Enumerable.Range(0, 3).Select(i => Obj("widgets_" + i, display.transform)).ToArray();
			display.buttons = new[] { Add<tk2dUIItem>("buttons_0", display.transform) };
		});
		Engine.RegisterScene("ChooseLevel", ChooseLevel);
		Engine.RegisterScene("MotorScene", () => {
			Add<Camera>("Camera", null, 0, 10, -10);
			Add<LoadingWidgetInstance>("LoadingWidgetInstance");
		});
		// Every level n from 1 to GameData.totalLevel shares the same prefab and scene builders,
		// so all levels are laid out alike.
		for (int n = 1; n <= GameData.totalLevel; n++) {
			Engine.RegisterPrefab("Prefab/Level" + n, Level);
			Engine.RegisterScene("Level" + n, LevelScene);
		}
	}

	static void StartSurface() {
		MainCamera().gameObject.AddComponent<CameraConfig>();
		StartSurfaceControl control = Add<StartSurfaceControl>("StartSurfaceControl");
		control.loadingPlayerPrefs = loading;
		control.b_StartGame = Add<tk2dUIItem>("b_StartGame");
		// The hover sprite is a child of the start button, so it sits at the button's position.
		control.b_StartGame.gameObject.AddComponent<MouseOverControl>().spriteGameObject = Sprite("spriteGameObject", control.b_StartGame.transform).gameObject;
		control.b_help = Add<tk2dUIItem>("b_help");
		// The settings button calls OnSetting directly through OnClick, while b_StartGame and
		// b_help are only handed to the control.
		Add<tk2dUIItem>("b_setting").OnClick += control.OnSetting;
		StartSurfaceButtonControl box = Add<StartSurfaceButtonControl>("StartSurfaceButtonControl");
		box.t_Pic = Sprite("t_Pic", box.transform);
		box.t_txt = Sprite("t_txt", box.transform);
		box.animator = Add<tk2dSpriteAnimator>("animator", box.transform);
		Add<tk2dUIItem>("b_box").OnClick += () => box.OpenBox();
		tk2dSprite title = Sprite("title");
		// The title sprite flashes itself: FlashControl's sprite is the title, and flashing starts
		// on.
		FlashControl flash = title.gameObject.AddComponent<FlashControl>();
		flash.flashSprite = title;
		flash.inFlashing = true;
		title.gameObject.AddComponent<FlashControlScale>();
		Sprite("englishSprite").gameObject.AddComponent<SetEnglishVersion>();
	}

	static void ChooseLevel() {
		MainCamera();
		ChooseLevelControl choose = Add<ChooseLevelControl>("ChooseLevelControl");
		choose.UICamera = Add<Camera>("UICamera", null, 0, 0, -10);
		choose.loadingPlayerPrefs = loading;
		choose.b_Goback = Add<tk2dUIItem>("b_Goback");
		choose.b_moreGames = Add<tk2dUIItem>("b_moreGames");
		// Five anchors in a row at x -2, -1, 0, 1 and 2 (x = i - 2).
		choose.locationPosition = Enumerable.Range(0, 5).Select(i => Obj("locationPosition_" + i, null, i - 2)).ToArray();
		choose.levels = Enumerable.Range(1, GameData.totalLevel).Select(n => {
			// levels[n - 1] is Button_n, a child of the choose control with its tk2dUIItem on the
			// same object and the lock, number and three stars as its children.
			LevelButtonControl level = Add<LevelButtonControl>("Button_" + n, choose.transform);
			level.button = level.gameObject.AddComponent<tk2dUIItem>();
			level.lockLevel = Sprite("lockLevel", level.transform);
			level.levelNum = Add<tk2dTextMesh>("levelNum", level.transform);
			level.star1 = Sprite("star1", level.transform);
			level.star2 = Sprite("star2", level.transform);
			level.star3 = Sprite("star3", level.transform);
			return level;
		}).ToArray();
	}

	/// <summary>Level n, added to MotorScene: the UI and menus far off at (1000, 1000), the follow camera and the stars.</summary>
	static void LevelScene() {
		Add<Loader>("Loader");
		// The UI lives around world (1000, 1000), away from the level; its camera, a child at
		// local z -10, sits at (1000, 1000, -10).
		GameObject ui = Obj("tk2dUIManager", null, 1000, 1000);
		Camera uiCamera = Add<Camera>("UICamera", ui.transform, 0, 0, -10);
		GameMain main = Add<GameMain>("GameMain", ui.transform);
		main.uiManager = ui.AddComponent<tk2dUIManager>();
		main.loadingPlayerPrefs = loading;
		main.bgmSound = main.gameObject.AddComponent<AudioSource>();
		main.Timetext = Add<tk2dTextMesh>("Timetext", ui.transform);
		main.gasButton = Add<tk2dButton>("gasButton", ui.transform);
		main.gasButtonInverse = Add<tk2dButton>("gasButtonInverse", ui.transform);
		main.breakeButton = Add<tk2dButton>("breakeButton", ui.transform);
		// Each pedal button also gets a tk2dSprite on its own object.
		foreach (tk2dButton button in new[] { main.gasButton, main.gasButtonInverse, main.breakeButton }) button.gameObject.AddComponent<tk2dSprite>();
		main.changeViewButton = Add<tk2dUIItem>("changeViewButton", ui.transform);
		main.stopButton = Add<tk2dUIToggleButton>("stopButton", ui.transform);
		// The pause toggle starts with IsOn true.
		main.stopButton.IsOn = true;
		main.pan = Add<PanCtrl>("pan", ui.transform, -1.2f, -0.6f);
		main.pan.UIcamera = uiCamera;
		main.pan.gameObject.AddComponent<tk2dSprite>();
		// The pan sits at world (998.8, 999.4, 0) with a 0.8 square collider. The Camera maps 2 /
		// 480 world units per pixel on an 800 by 480 screen, so screen point (112, 96) lands on
		// its centre: 400 - 1.2 × 240 = 112 and 240 - 0.6 × 240 = 96.
		Box(main.pan.gameObject, 0.8f, 0.8f, 0.2f);
		StopMenu stop = Add<StopMenu>("StopMenu", ui.transform);
		// Both menus have children named chooseButton, retryButton, backButton and moreButton, so
		// a path such as StopMenu/retryButton is needed to pick one.
		stop.continueButton = Add<tk2dUIItem>("continueButton", stop.transform);
		stop.chooseButton = Add<tk2dUIItem>("chooseButton", stop.transform);
		stop.retryButton = Add<tk2dUIItem>("retryButton", stop.transform);
		stop.backButton = Add<tk2dUIItem>("backButton", stop.transform);
		stop.moreButton = Add<tk2dUIItem>("moreButton", stop.transform);
		// The stop menu shares the level's own pause toggle rather than having a second one.
		stop.stopButton = main.stopButton;
		main.stopMenu = stop;
		GameOverMenu over = Add<GameOverMenu>("GameOverMenu", ui.transform);
		over.chooseButton = Add<tk2dUIItem>("chooseButton", over.transform);
		over.retryButton = Add<tk2dUIItem>("retryButton", over.transform);
		over.backButton = Add<tk2dUIItem>("backButton", over.transform);
		over.moreButton = Add<tk2dUIItem>("moreButton", over.transform);
		over.gameOverSound = Add<AudioSource>("gameOverSound", over.transform);
		// The follow camera starts at (10, 5, 0), outside the UI tree, with its own Camera and
		// CameraConfig.
		main.godCamera = Add<CameraFollow>("godCamera", null, 10, 5);
		main.godCamera.gameObject.AddComponent<Camera>();
		main.godCamera.gameObject.AddComponent<CameraConfig>();
		for (int i = 0; i < 3; i++) {
			// Stars lie along -x at x -10, -20 and -30. Each has a 1 unit trigger child tagged
			// Star at local height 1.
			StarsControl star = Add<StarsControl>("Star_" + i, null, -10 * (i + 1));
			star.index = i;
			star.starGameObject = Obj("starGameObject", star.transform, 0, 1);
			star.starGameObject.tag = "Star";
			Box(star.starGameObject, 1, 1, 1, true);
		}
	}

	static GameObject WinMenu() {
		GameWinMenu win = Add<GameWinMenu>("WinMenu");
		win.s1 = Obj("s1", win.transform);
		win.s2 = Obj("s2", win.transform);
		win.s3 = Obj("s3", win.transform);
		win.nextButton = Add<tk2dUIItem>("nextButton", win.transform);
		win.backButton = Add<tk2dUIItem>("backButton", win.transform);
		win.resetButton = Add<tk2dUIItem>("resetButton", win.transform);
		win.chooseButton = Add<tk2dUIItem>("chooseButton", win.transform);
		win.moregamesButton = Add<tk2dUIItem>("moregamesButton", win.transform);
		win.starSound = Add<AudioSource>("starSound", win.transform);
		win.winSound = Add<AudioSource>("winSound", win.transform);
		return win.gameObject;
	}

	/// <summary>
	/// Each collider gets a model named after it plus Model, placed under the car itself and linked
	/// through CorrespondingCollider. A radius of 0.4 with the axle at y 0.4 puts the wheel's
	/// bottom level with the car's origin.
	/// </summary>
	static WheelCollider Wheel(Car car, string name, Transform parent, float x, float y, float z) {
		WheelCollider wheel = Add<WheelCollider>(name, parent, x, y, z);
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		Add<wheelbang>(name + "Model", car.transform).CorrespondingCollider = wheel;
		return wheel;
	}

	/// <summary>The tractor: its front is the car's -x (the scripts count speed along -right).</summary>
	static GameObject Tractor() {
		Car car = Add<Car>("Car");
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<physicStop>();
		// The body box is 4 long, 1.4 high and 2 wide, centred 0.8 up, so it spans y 0.1 to 1.5
		// above the car's origin.
		Box(Obj("CarCollider", car.transform, 0, 0.8f), 4, 1.4f, 2);
		// The front wheels hang from hander, 1.5 ahead on -x, so they move and turn with it; the
		// rear pair sits 1.5 behind on +x.
		car.hander = Obj("hander", car.transform, -1.5f, 0.4f);
		car.wfl = Wheel(car, "wfl", car.hander.transform, 0, 0, 0.9f);
		car.wfr = Wheel(car, "wfr", car.hander.transform, 0, 0, -0.9f);
		// The rear wheel fields are arrays; each holds one wheel here.
		car.wbl = new[] { Wheel(car, "wbl", car.transform, 1.5f, 0.4f, 0.9f) };
		car.wbr = new[] { Wheel(car, "wbr", car.transform, 1.5f, 0.4f, -0.9f) };
		car.rightLight = Add<Light>("rightLight", car.transform);
		car.leftLight = Add<Light>("leftLight", car.transform);
		car.motoSounds = Add<AudioSource>("motoSounds", car.transform);
		car.skidSound = Add<AudioSource>("skidSound", car.transform);
		car.starSound = Add<AudioSource>("starSound", car.transform);
		car.carHitSound = Add<AudioSource>("carHitSound", car.transform);
		car.startUpSound = Add<AudioSource>("startUpSound", car.transform);
		car.revSound = Add<AudioSource>("revSound", car.transform);
		car.rightHand = Obj("rightHand", car.transform, -0.8f, 1.4f, -0.3f);
		// The overview point is 8 behind the car (on +x) and 6 up.
		car.godPoint = new[] { Obj("godPoint", car.transform, 8, 6) };
		car.fistCamera = Add<Camera>("fistCamera", car.transform, -0.5f, 1.8f);
		car.targetPoint = Obj("targetPoint", car.transform, 0, 1);
		car.skidDust = Add<ParticleEmitter>("skidDust", car.transform, 1.5f);
		car.arrow = Obj("arrow", car.transform, 0, 2.5f);
		car.driver = Obj("driver", car.transform, 0, 1);
		car.driverAnimator = car.driver.AddComponent<Animator>();
		AnimatorIKControl ik = car.driver.AddComponent<AnimatorIKControl>();
		ik.ikActive = true;
		// The four IK targets are objects carrying a Renderer, and ik keeps their transforms: the
		// hands 1.5 up near the front, the legs 0.6 up.
		ik.leftHandTransform = Obj("leftHandTransform", car.transform, -1, 1.5f, 0.3f).AddComponent<Renderer>().transform;
		ik.rightHandTransform = Obj("rightHandTransform", car.transform, -1, 1.5f, -0.3f).AddComponent<Renderer>().transform;
		ik.leftLegTransform = Obj("leftLegTransform", car.transform, -0.6f, 0.6f, 0.3f).AddComponent<Renderer>().transform;
		ik.rightLegTransform = Obj("rightLegTransform", car.transform, -0.6f, 0.6f, -0.3f).AddComponent<Renderer>().transform;
		return car.gameObject;
	}

	/// <summary>One layout for every level: the stars lie along -x, the parking bay at x -40.</summary>
	static GameObject Level() {
		GameObject level = Obj("Level");
		// The ground's box is 1 high and centred at y -0.5, so its top face is at y 0, where the
		// other objects stand.
		GameObject ground = Obj("ground", level.transform, 0, -0.5f);
		ground.tag = "Plane";
		Box(ground, 400, 1, 400);
		StopStage stage = Add<StopStage>("StopStage", level.transform, -40);
		// Two 1 by 1 by 1.6 trigger cubes at local x -1.2 and 1.2 mark the bay around x -40, and
		// each points back to the stage.
		stage.cube1 = Add<StopCube>("cube1", stage.transform, -1.2f, 0.6f);
		stage.cube2 = Add<StopCube>("cube2", stage.transform, 1.2f, 0.6f);
		foreach (StopCube cube in new[] { stage.cube1, stage.cube2 }) {
			cube.stage = stage;
			cube.gameObject.AddComponent<Renderer>();
			Box(cube.gameObject, 1, 1, 1.6f, true);
		}
		// Danger, the dynamic body and the static wall rest on y 0: the 1.5 high boxes are centred
		// at 0.75 and the 2 high wall at 1.
		GameObject danger = Obj("Danger", level.transform, 0, 0.75f, 12);
		danger.tag = "Danger";
		Box(danger, 2, 1.5f, 2);
		DongtaiBody dongtai = Add<DongtaiBody>("DongtaiBody", level.transform, 12, 0.75f);
		dongtai.gameObject.AddComponent<Rigidbody>();
		Box(dongtai.gameObject, 1.5f, 1.5f, 1.5f);
		dongtai.hitSound = Add<AudioSource>("hitSound", dongtai.transform);
		JingtaiBody jingtai = Add<JingtaiBody>("JingtaiBody", level.transform, 0, 1, -12);
		Box(jingtai.gameObject, 20, 2, 1);
		jingtai.hitSound = Add<AudioSource>("hitSound", jingtai.transform);
		Add<AutoLan>("AutoLan", level.transform, -5, 0, 6);
		FountainWaterControl fountain = Add<FountainWaterControl>("FountainWaterControl", level.transform, 20, 0, 20);
		fountain.water = Obj("water", fountain.transform);
		fountain.water.AddComponent<Renderer>();
		RoadControl road = Add<RoadControl>("RoadControl", level.transform, -20, 0.01f);
		road.transform.localScale = new Vector3(40, 1, 6);
		// The road lies 0.01 above the ground's top face, scaled 40 by 6 around x -20, and its
		// Renderer gets three materials.
		road.gameObject.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
		RoadTreesControl trees = Add<RoadTreesControl>("RoadTreesControl", level.transform, 0, 0, 20);
		trees.refresh = trees.randomTreeRotation = true;
		// Three trees at local x 0, 4 and 8 under the trees control.
		for (int i = 0; i < 3; i++) Obj("tree_" + i, trees.transform, 4 * i);
		Add<SetPosition>("SetPosition", level.transform, 5, 3, -5).targetPosition = new Vector3(0, 0.2f, 0);
		ArrowControl arrow = Add<ArrowControl>("ArrowControl", level.transform, -30, 2, 3);
		arrow.arrow = new Material();
		arrow.offsetSpeed = 0.01f;
		return level;
	}
}
