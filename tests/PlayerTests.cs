/*
 * Walks a player through the start menu, settings, help, level select, loading, driving on desktop
 * and Android, stars, parking, crashes, pausing, scenery motion and the house ad. Each test begins
 * through Play.Begin or Play.Drive. These reset the engine and game data and write the given saved
 * values to a new prefs file. Typed lines stand for input and waits move time on, so each
 * assertion reads the state after exactly those seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>What a player does in each part of the game, typed into the example.</summary>
public class PlayerTests {
	[Fact]
	public void StartScreen() {
		// A saved sound of 0.3 comes up off at 0, while music at 0.7 comes up on, at full volume
		// and playing.
		Begin("SoundValue=0.3 BgmValue=0.7");
		AudioSource music = Camera.main.audio;
		Assert.Equal((false, 0f, false, 1f, true), (GameData.isOnSound, GameData.soundValue, music.mute, music.volume, music.isPlaying));
		Do("hover b_StartGame");
		Assert.Equal(1.1f, Scale("spriteGameObject").x, 3);
		Do("hover b_help", "click b_box", "wait 0.4");
		// 0.4 s after the box click the opening animation runs while the picture is still at scale
		// 0; 1.2 s later the picture and text are at 1, and the start sprite, no longer hovered,
		// is back to 1.
		Assert.Equal(("Open", 0f), (Get<tk2dSpriteAnimator>("animator").playing, Scale("t_Pic").x));
		Do("wait 1.2");
		Assert.Equal((1f, 1f, 1f), (Scale("spriteGameObject").x, Scale("t_Pic").x, Scale("t_txt").x));
		Do("wait 3.3");
		Assert.Equal(1f, Get<tk2dSprite>("title").color.a);
		Do("wait 0.1");
		Assert.Equal(0.5f, Get<tk2dSprite>("title").color.a);
		Do("key Escape");
		Assert.True(Engine.quit);
		Begin();
		Do("click b_setting");
		Assert.Equal("Setting", Application.loadedLevelName);
	}

	[Fact]
	public void Settings() {
		Begin("BgmValue=1 SoundValue=1");
		Do("click b_setting", "click b_music");
		AudioSource music = Camera.main.audio;
		Assert.Equal((true, 0f, 0f), (music.mute, music.volume, PlayerPrefs.GetFloat("BgmValue", -1)));
		Do("click b_music", "click b_sound");
		// Turning music off mutes and silences the source and saves 0 at once; turning it on again
		// restores the saved 1, and sound off saves 0.
		Assert.Equal((false, 1f, 0f), (music.mute, PlayerPrefs.GetFloat("BgmValue", -1), PlayerPrefs.GetFloat("SoundValue", -1)));
		Do("key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void Help() {
		Begin("BgmValue=0");
		Do("click b_help");
		Assert.True(Camera.main.audio.isPlaying && Camera.main.audio.mute);
		Assert.Equal((1f, 0f, 0f), (Scale("widgets_0").x, Scale("widgets_1").x, Scale("widgets_2").x));
		Do("click buttons_0", "click buttons_0");
		// Two clicks leave only the third widget at scale 1; a click past the last removes the
		// widget control.
		Assert.Equal((0f, 0f, 1f), (Scale("widgets_0").x, Scale("widgets_1").x, Scale("widgets_2").x));
		Do("click buttons_0");
		Assert.Null(Find("DisplayWidgetsControl"));
		AudioSource music = Camera.main.audio;
		Do("key Escape");
		Assert.False(music.isPlaying);
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelect() {
		Begin("Level1=3 Level2=1 Level3=0");
		Do("click b_StartGame", "wait 2.2");
		Assert.Contains(log, l => l.StartsWith("maxLevel 4"));
		Assert.Equal(Find("locationPosition_1").transform.position.x, Find("Button_4").transform.position.x);
		bool[] stars = new[] { 1, 2, 3 }.SelectMany(n => new[] { 1, 2, 3 }.Select(s => Find("Button_" + n + "/star" + s).activeSelf)).ToArray();
		Assert.Equal(new[] { true, true, true, true, false, false, false, false, false }, stars);
		// Level 3 saved at 0 shows no stars, and button 4 stays disabled with its lock drawn, so
		// clicking it starts no loading.
		Assert.Equal((false, true), (Get<tk2dUIItem>("Button_4").enabled, Get<Renderer>("Button_4/lockLevel").enabled));
		Do("click Button_4");
		Assert.Null(Find("Loading(Clone)"));
		Do("click Button_2");
		Assert.Equal(2, GameData.currentLevel);
		Assert.NotNull(Find("Loading(Clone)"));
		Do("wait 2");
		Assert.Equal("MotorScene", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingALevel() {
		Drive(6);
		Assert.NotNull(Find("Car"));
		Assert.NotNull(Find("StopStage"));
		Assert.Null(Find("Loading(Clone)"));
		// Level 6 gets 180 seconds; the half-second lower bound allows for time already counted.
		Assert.InRange(GameData.gameTime, 179.5f, 180);
	}

	[Fact]
	public void Driving() {
		Drive(1);
		Car car = Get<Car>("Car");
		Assert.Equal("TIME:139s", Get<tk2dTextMesh>("Timetext").text);
		Do("wait 1", "press gasButton", "wait 1");
		// Gas puts 10 on both front wheels, lights the button and starts the engine sound, whose
		// pitch is 0.95 after one second.
		Assert.Equal((10f, 10f, 1f, true), (car.wfl.motorTorque, car.wfr.motorTorque, Get<tk2dSprite>("gasButton").color.a, car.motoSounds.isPlaying));
		Assert.Equal(0.95f, car.motoSounds.pitch, 2);
		Do("release gasButton", "press breakeButton");
		Assert.Equal((0f, 50f, 50f, true, true), (car.wfl.motorTorque, car.wbl[0].brakeTorque, car.wfr.brakeTorque, car.leftLight.enabled, car.rightLight.enabled));
		Do("release breakeButton");
		// Braking cuts the motor, puts 50 on the wheels and lights both lamps; after release the
		// rear wheels keep 5.
		Assert.Equal((5f, false), (car.wbr[0].brakeTorque, car.leftLight.enabled));
		Do("press gasButtonInverse");
		Assert.Equal(-5f, car.wfl.motorTorque);
		Do("axis Horizontal 1");
		Assert.Equal(30f, car.hander.transform.localEulerAngles.y, 2);
		Do("click changeViewButton");
		Assert.Equal((true, false), (car.fistCamera.gameObject.activeSelf, Find("godCamera").activeSelf));
	}

	[Fact]
	public void AndroidWheel() {
		Drive(1, "", "Android");
		PanCtrl pan = Get<PanCtrl>("pan");
		Do("touch 190 96 112 190");
		// The wheel maps 90 degrees to 30 of steering, turned negative: 360 - 89 / 90 * 30 ≈
		// 330.3.
		Assert.Equal(89f, pan.angle, 1);
		Assert.Equal(360 - 89f / 90 * 30, Find("hander").transform.localEulerAngles.y, 1);
		Do("wait 1");
		// Once released, the wheel falls back 50 degrees a second, from 89 to 39.
		Assert.Equal(39f, pan.angle, 1);
		Do("wait 1", "touch 160 190 60 190");
		Assert.Equal(55f, pan.angle, 1);
		// A touch that begins, gets a frame and is then cancelled lets the wheel return as on
		// release: 55 to 30 in half a second.
		Input.touchList.Add(new Touch(1, new Vector2(160, 190), TouchPhase.Began));
		Engine.Frame();
		Input.touchList.Add(new Touch(1, new Vector2(160, 190), TouchPhase.Canceled));
		Do("wait 0.5");
		Assert.Equal(30f, pan.angle, 1);
	}

	[Fact]
	public void Stars() {
		Drive(1);
		Car car = Get<Car>("Car");
		Assert.Equal((true, false, false), (Find("Star_0").activeSelf, Find("Star_1").activeSelf, Find("Star_2").activeSelf));
		Assert.Equal(270f, car.arrow.transform.eulerAngles.y, 1);
		Do("push Car -10 0 0", "wait 1");
		Assert.Equal((1, true, true), (car.getStarCount, car.starSound.isPlaying, Find("Star_1").activeSelf));
		Do("wait 1");
		Assert.Equal((2, true), (car.getStarCount, Find("Star_2").activeSelf));
		Assert.Equal(-40f, Find("Star_2").transform.position.x);
		Assert.Same(StopStage.GetParkingArea().gameObject, car.currentTarget);
	}

	[Fact]
	public void ParkAndWin() {
		Drive(1, "Level1=2");
		Park();
		Assert.True(GameData.isWin);
		Assert.Equal("tk2dUIManager", Find("WinMenu(Clone)").transform.parent.name);
		Assert.Equal(3, PlayerPrefs.GetInt("Level1", -1));
		string time = Get<tk2dTextMesh>("Timetext").text;
		Do("wait 1.6");
		Assert.Equal((1.2f, 0f), (Get<AudioSource>("WinMenu(Clone)/starSound").pitch, Scale("nextButton").x));
		Do("wait 2");
		// At 1.6 s the star sound is at pitch 1.2 and next is still hidden; 2 s later the pitch is
		// 1.6, next is shown and the win sound plays.
		Assert.Equal((1.6f, 1f, true), (Get<AudioSource>("WinMenu(Clone)/starSound").pitch, Scale("nextButton").x, Get<AudioSource>("winSound").isPlaying));
		Assert.Equal(time, Get<tk2dTextMesh>("Timetext").text);
		Do("click nextButton", "wait 1.1");
		Assert.Equal((2, "MotorScene"), (GameData.currentLevel, Application.loadedLevelName));
	}

	[Fact]
	public void CrashAndGameOver() {
		Drive(1);
		Do("push Car 0 0 10", "wait 1.1");
		Assert.True(GameData.isGameOver);
		Assert.True(Get<Car>("Car").carHitSound.isPlaying);
		string time = Get<tk2dTextMesh>("Timetext").text;
		Do("wait 0.5");
		Assert.Equal((1f, true), (Scale("GameOverMenu").x, Get<AudioSource>("gameOverSound").isPlaying));
		Assert.Equal(time, Get<tk2dTextMesh>("Timetext").text);
		Do("click GameOverMenu/retryButton");
		Assert.NotNull(Find("Loading(Clone)"));
		Do("wait 1.1");
		Assert.Equal(("MotorScene", false), (Application.loadedLevelName, GameData.isGameOver));
	}

	[Fact]
	public void Pause() {
		Drive(1);
		Do("push Car -1 0 0", "click stopButton");
		Rigidbody body = Get<Rigidbody>("Car");
		Vector3 at = body.transform.position;
		float time = GameData.gameTime;
		Assert.Equal((true, true), (Find("StopMenu").activeSelf, body.isKinematic));
		Do("wait 1");
		// While paused, position and game time hold for a second and the body keeps its velocity
		// of -1.
		Assert.Equal((at.x, time, -1f, 1f), (body.transform.position.x, GameData.gameTime, body.velocity.x, Scale("StopMenu").x));
		Do("click StopMenu/continueButton", "wait 1");
		Assert.False(Find("StopMenu").activeSelf);
		Assert.Equal(at.x - 1, body.transform.position.x, 1);
	}

	[Fact]
	public void Scenery() {
		Drive(1);
		Material[] road = Get<Renderer>("RoadControl").materials;
		Assert.Equal((2f, 3f, 1f, 6f, 40f), (road[0].mainTextureScale.x, road[0].mainTextureScale.y, road[2].mainTextureScale.x, road[2].mainTextureScale.y, road[1].mainTextureScale.x));
		Assert.Equal(0.2f, Find("SetPosition").transform.position.y, 3);
		Assert.Equal(0.05f, Find("StopStage").transform.position.y, 3);
		Assert.Equal(0.15f, Find("ArrowControl").transform.position.y, 3);
		Assert.Equal(1.6666f, Get<Camera>("godCamera").aspect);
		Assert.Equal(0.4f, Find("wflModel").transform.position.y, 3);
		float barrier = Find("AutoLan").transform.localEulerAngles.y, fountain = Get<FountainWaterControl>("FountainWaterControl").offsetVector.y;
		float arrow = Get<ArrowControl>("ArrowControl").materialOffset.y;
		Do("wait 0.5");
		Assert.InRange(Find("AutoLan").transform.localEulerAngles.y, 219.5f, 300.5f);
		Assert.InRange(System.Math.Abs(Find("AutoLan").transform.localEulerAngles.y - barrier), 0.1f, 10.5f);
		// In half a second the barrier swings by 0.1 to 10.5 degrees while staying within 219.5 to
		// 300.5; the fountain texture scrolls 0.5 down and the arrow texture 0.25 up.
		Assert.Equal(fountain - 0.5f, Get<FountainWaterControl>("FountainWaterControl").offsetVector.y, 2);
		Assert.Equal(arrow + 0.25f, Get<ArrowControl>("ArrowControl").materialOffset.y, 2);
	}

	[Fact]
	public void HouseAd() {
		Drive(1);
		Do("push Car 0 0 10", "wait 1.2");
		// A crash logs an ad load and a goodbye, and shows only the older house ad.
		Assert.Contains(log, l => l.StartsWith(" loadhttp://ads.example/"));
		Assert.Contains("bye ads", log);
		Assert.NotNull(Find("housead"));
		Assert.Null(Find("houseadnew"));
	}
}
