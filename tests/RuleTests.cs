/*
 * Checks the rules of play through the same typed input: saved settings snapping on or off, level
 * unlocking and the carousel, time per level, torque, lights and skids, star timeouts, saved
 * grades, parking, and the ways a round ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that play rests on, through the example's scenes.</summary>
public class RuleTests {
	[Theory]
	[InlineData("SoundValue=0.5 BgmValue=0.5", false, false)]
	[InlineData("SoundValue=0.51 BgmValue=0.9", true, true)]
	[InlineData("", true, true)]
	public void SavedSettingsSnapToOnOrOff(string prefs, bool sound, bool music) {
		Begin(prefs);
		AudioSource camera = Camera.main.audio;
		// A saved 0.5 snaps off, 0.51 snaps on, and nothing saved means on; the camera's source
		// follows music in mute, volume and playing.
		Assert.Equal((sound, sound ? 1f : 0f, music, !music, music ? 1f : 0f, music), (GameData.isOnSound, GameData.soundValue, GameData.isOnBgm, camera.mute, camera.volume, camera.isPlaying));
	}

	[Fact]
	public void LevelButtonsUnlockByThePreviousStarAndDebugUnlocksAll() {
		Begin("Level1=2 Level3=0");
		Do("click b_StartGame");
		Assert.Equal((true, true, false), (Find("Button_1/star1").activeSelf, Find("Button_1/star2").activeSelf, Find("Button_1/star3").activeSelf));
		Assert.Equal((true, true, false), (Get<tk2dUIItem>("Button_2").enabled, Get<tk2dUIItem>("Button_3").enabled, Get<tk2dUIItem>("Button_4").enabled));
		Begin("DebugLevel1=1 Level1=3");
		GameData.isDebugVersion = true;
		Do("click b_StartGame");
		Assert.True(new[] { 2, 5, 20 }.All(n => Get<tk2dUIItem>("Button_" + n).enabled));
		// The debug version opens buttons as far as 20 and takes level 1's stars from DebugLevel1
		// rather than Level1.
		Assert.Equal((true, false), (Find("Button_1/star1").activeSelf, Find("Button_1/star2").activeSelf));
		GameData.isDebugVersion = false;
	}

	[Fact]
	public void LevelSelectCapsWrapsSnapsAndWipes() {
		Begin(string.Join(" ", Enumerable.Range(1, 20).Select(n => "Level" + n + "=1")));
		Do("click b_StartGame", "wait 2.2");
		Assert.Contains(log, l => l.StartsWith("maxLevel 20 "));
		float[] slots = Enumerable.Range(0, 5).Select(i => Find("locationPosition_" + i).transform.position.x).ToArray();
		// With all 20 levels saved, button 20 sits in slot 1 and button 1 wraps round to slot 2.
		Assert.Equal((slots[1], slots[2]), (Find("Button_20").transform.position.x, Find("Button_1").transform.position.x));
		Do("swipe 400 240 380 240", "wait 1");
		Assert.Equal(slots[1], Find("Button_20").transform.position.x);
		Do("swipe 300 240 400 240", "wait 3");
		// A 20-pixel swipe snaps back; a 100-pixel swipe the other way turns to page 18, with
		// button 19 in slot 1.
		Assert.Equal((18, slots[1]), (Get<ChooseLevelControl>("ChooseLevelControl").currentPage, Find("Button_19").transform.position.x));
		Do("click b_moreGames", "key C");
		Assert.Contains("MoreGame", log);
		// Key C wipes saved progress, so Level1 reads as absent.
		Assert.Equal(-1, PlayerPrefs.GetInt("Level1", -1));
		Begin();
		Do("click b_StartGame");
		Assert.Equal((slots[0], slots[1]), (Find("Button_20").transform.position.x, Find("Button_1").transform.position.x));
		Do("key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, 140)]
	[InlineData(5, 140)]
	[InlineData(11, 220)]
	public void EveryFifthLevelAddsFortySeconds(int level, float seconds) {
		// Time is 140 plus 40 for each full five levels before this one: level 5 gets 140 + 40 *
		// 0, and level 11 gets 140 + 40 * 2 = 220.
		Drive(level);
		Assert.InRange(GameData.gameTime, seconds - 0.5f, seconds);
	}

	[Fact]
	public void ReleaseCutsOnlyItsOwnTorqueAndSteeringLightsOneSide() {
		Drive(1);
		Car car = Get<Car>("Car");
		Do("press gasButtonInverse", "release gasButton");
		Assert.Equal(-5f, car.wfl.motorTorque);
		Do("release gasButtonInverse", "press gasButton");
		car.wfl.steerAngle = 10;
		Do("wait 0.02");
		// A positive steer lights the right lamp and a negative one the left; each wait lets a
		// frame read the angle.
		Assert.Equal((true, false), (car.rightLight.enabled, car.leftLight.enabled));
		car.wfl.steerAngle = -10;
		Do("wait 0.02");
		Assert.Equal((false, true), (car.rightLight.enabled, car.leftLight.enabled));
	}

	[Fact]
	public void SkidNeedsSpeedForwardAndReverseOrParkingBrake() {
		Drive(1);
		Car car = Get<Car>("Car");
		Do("push Car -2 0 0", "press breakeButton");
		Assert.Equal((true, true), (car.skidDust.emit, car.skidSound.isPlaying));
		Do("release breakeButton");
		Assert.False(car.skidDust.emit);
		Do("press gasButtonInverse");
		// Reverse gas while rolling forward skids and doubles the torque to -10; rolling
		// backwards, it returns to -5 with no skid.
		Assert.Equal((true, -10f), (car.skidDust.emit, car.wfl.motorTorque));
		Do("push Car 2 0 0");
		Assert.Equal((false, false, -5f), (car.skidDust.emit, car.skidSound.isPlaying, car.wfl.motorTorque));
		Do("release gasButtonInverse", "push Car -0.4 0 0", "press breakeButton");
		Assert.False(car.skidDust.emit);
	}

	[Fact]
	public void UnreachedStarGoesAfterAQuarterOfTheTime() {
		Drive(1);
		// A quarter of 140 seconds is 35: the star is still there at 34.7 s and gone at 34.9 s,
		// and the next star becomes the target.
		Do("wait 34.7");
		Assert.NotNull(Find("Star_0"));
		Do("wait 0.2");
		Assert.Null(Find("Star_0"));
		Assert.Same(Find("Star_1"), Get<Car>("Car").currentTarget);
		Assert.True(Find("Star_1").activeSelf);
	}

	[Theory]
	[InlineData("", 0)]
	[InlineData("Level1=1", 1)]
	public void WinSavesOnlyABetterGrade(string prefs, int saved) {
		Drive(1, prefs);
		Do("push Car 0 0 5", "wait 0.4", "push Car -10 0 0", "wait 3.98", "push Car 0 0 -5", "wait 0.4", "push Car 0 0 0", "wait 1.2");
		Assert.Equal((true, 0), (GameData.isWin, Get<Car>("Car").getStarCount));
		// Sidestepping the stars wins with none; 0 is saved over nothing but does not replace a
		// saved 1.
		Assert.Equal(saved, PlayerPrefs.GetInt("Level1", -1));
		Do("wait 1.2");
		Assert.Equal(1f, Scale("nextButton").x);
	}

	[Theory]
	[InlineData(15, true)]
	[InlineData(30, false)]
	[InlineData(170, true)]
	[InlineData(270, false)]
	public void ParkingWantsTheCarAlongTheBay(float yaw, bool wins) {
		Drive(1);
		Find("Car").transform.rotation = Quaternion.Euler(0, yaw, 0);
		Park();
		Assert.Equal(wins, GameData.isWin);
	}

	[Fact]
	public void LeavingACubeRestartsTheSecond() {
		Drive(1);
		Do("push Car -10 0 0", "wait 3.98", "push Car 0 0 0", "wait 0.5", "push Car 0 0 10", "wait 0.3", "push Car 0 0 -10", "wait 0.3", "push Car 0 0 0", "wait 0.8");
		Assert.False(GameData.isWin);
		Do("wait 0.4");
		// Leaving the bay for 0.6 s restarts the count: 0.8 s back inside is too short, and 0.4 s
		// more wins.
		Assert.True(GameData.isWin);
	}

	[Fact]
	public void TimeOutEndsTheGameOnce() {
		Drive(1);
		Do("wait 140");
		Assert.True(GameData.isGameOver);
		Do("wait 0.5");
		Assert.Equal(("TIME:0s", 1f), (Get<tk2dTextMesh>("Timetext").text, Scale("GameOverMenu").x));
		Do("wait 1");
		Assert.Single(log, "bye ads");
		Do("click GameOverMenu/backButton");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void WallEndsTheGameAndVibrates() {
		Drive(1);
		Do("push Car 0 0 -10", "wait 1.1");
		Assert.True(GameData.isGameOver);
		Assert.Contains("Vibrate", log);
		Assert.True(Get<AudioSource>("JingtaiBody/hitSound").isPlaying);
	}

	[Fact]
	public void MovingBodyTakesThreeSecondsOnce() {
		Drive(1);
		Do("push Car 10 0 0", "wait 1");
		float time = GameData.gameTime;
		Assert.True(Get<AudioSource>("DongtaiBody/hitSound").isPlaying);
		Do("push Car -10 0 0", "wait 0.5", "push Car 10 0 0", "wait 0.5");
		Assert.Equal(time - 1.04f, GameData.gameTime, 2);
		// A hit takes 3 seconds off: about one second in, time is 140 - 3 - 0.9 to 1.3; a second
		// hit costs only the 1.04 s the clock runs down.
		Assert.InRange(time, 140 - 3 - 1.3f, 140 - 3 - 0.9f);
	}

	[Theory]
	[InlineData("StopMenu/retryButton", "MotorScene")]
	[InlineData("StopMenu/chooseButton", "ChooseLevel")]
	[InlineData("StopMenu/backButton", "StartSurface")]
	public void PauseMenuLeavesTheRound(string button, string scene) {
		Drive(1);
		Do("click stopButton", "click " + button, "wait 0.1");
		Assert.Equal(scene, Application.loadedLevelName);
	}
}
