using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests {
	[Fact]
	public void SavedSoundBelowHalfIsOffAndMusicPlays() {
		Engine.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.path, "SoundValue=0.3\n");
		Engine.RegisterScene("StartSurface", () => {
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			StartSurfaceControl control = new GameObject("StartSurfaceControl").AddComponent<StartSurfaceControl>();
			control.b_StartGame = new GameObject("b_StartGame").AddComponent<tk2dUIItem>();
			control.b_help = new GameObject("b_help").AddComponent<tk2dUIItem>();
		});
		Application.LoadLevel("StartSurface");
		Engine.Frame();
		Engine.Frame();
		Assert.False(GameData.isOnSound);
		Assert.True(Camera.main.audio.isPlaying);
	}
}
