/*
 * Checks the smaller scene parts one at a time on HostTest's 0.1 s frames: the sound player, the
 * loading screen behind an async level load, the URL button, three particle helpers and the
 * pick-up respawn timer. Frame counts are chosen to land on either side of each timer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : HostTest {
  [Fact]
  public void SoundsPlayByNameAndALoopIsKeptUntilStopped() {
    Scene.Build();
    var player = TaldevexSoundPlayer.Instance;
    var log = new StringWriter();
    System.Console.SetOut(log);
    player.PlaySound("boom");
    player.PlaySound(new AudioClip { name = "scream" });
    // An unknown name and a null clip play nothing, and each logs a warning to the redirected
    // console.
    player.PlaySound("missing");
    player.PlaySound((AudioClip)null);
    Assert.Equal(new[] { "boom", "scream" }, player.oneShotSoundsSource.played.Select(c => c.name));
    Assert.Contains("Warning: Can't find audioclip with name : missing", log.ToString());
    Assert.Contains("Warning: Audioclip not attached to script", log.ToString());
    player.PlayLoopSound(new AudioClip { name = "fuse" });
    // A second loop request while one plays is ignored, so "fuse" stays the clip.
    player.PlayLoopSound(new AudioClip { name = "boom" });
    Assert.True(player.loopSoundSource.isPlaying && player.loopSoundSource.loop);
    Assert.Equal("fuse", player.loopSoundSource.clip.name);
    player.StopLoopSound();
    Assert.False(player.loopSoundSource.isPlaying);
    player.MuteSounds(true);
    Assert.True(player.sources.All(s => s.mute));
  }

  private static LoadingScreen MakeLoadingScreen() {
    var obj = new GameObject("Loading");
    // The object starts inactive so the fields below are set before the component is activated.
    obj.SetActive(false);
    var screen = obj.AddComponent<LoadingScreen>();
    screen.dontDestroy = true;
    screen.labelUpdateTime = 0.1f;
    screen.loadingScreen = Scene.Child("Screen", obj);
    screen.loadingLabel = Scene.Add<UILabel>("Label", obj);
    obj.SetActive(true);
    return screen;
  }

  [Fact]
  public void ClickLoadsTheLevelBehindTheLoadingScreen() {
    // The static instance is cleared so the screen made here becomes it.
    LoadingScreen.Instance = null;
    var screen = MakeLoadingScreen();
    var button = new GameObject("Button").AddComponent<LoadLevelOnClickAsync>();
    button.gameObject.SendMessage("OnClick");
    // With no level name the click starts no load.
    Assert.False(Application.isLoadingLevel);
    button.levelName = "Level";
    button.gameObject.SendMessage("OnClick");
    var labels = new List<string>();
    for (int i = 0; i < 4; i++) {
      Frames(1);
      labels.Add(screen.loadingLabel.text);
    }
    // The label adds a dot every 0.1 s up to three, then starts again with none.
    Assert.Equal(new[] { "Loading.", "Loading..", "Loading...", "Loading" }, labels);
    Assert.True(screen.loadingScreen.activeSelf);
    Frames(8);
    // Eight frames on, the load is over, the screen hides and the button is destroyed, while the
    // screen, with dontDestroy set, remains.
    Assert.False(screen.loadingScreen.activeSelf || Application.isLoadingLevel || button);
    Assert.True(screen);
    // A second loading screen destroys itself and the instance stays the first.
    Assert.False(MakeLoadingScreen());
    Assert.Same(screen, LoadingScreen.Instance);
  }

  [Fact]
  public void OpenUrlOpensTheAndroidLinkOrHides() {
    var button = new GameObject("Store").AddComponent<OpenUrl>();
    button.andoidURL = "https://example.org/app";
    var hidden = new GameObject("Hidden").AddComponent<OpenUrl>();
    hidden.android = false;
    // After one frame, the button with android turned off has hidden itself.
    Frames(1);
    button.gameObject.SendMessage("OnClick");
    Assert.Equal("https://example.org/app", Application.openedURL);
    Assert.True(button.gameObject.activeSelf);
    Assert.False(hidden.gameObject.activeSelf);
  }

  [Fact]
  public void ParticleHelpersKillResetAndRunWhilePaused() {
    var firework = new GameObject("Firework");
    Scene.Add<ParticleSystem>("Sparks", firework).duration = 1;
    firework.GetComponentInChildren<ParticleSystem>().gameObject.AddComponent<KillFireworks>();
    var fountain = new GameObject("Fountain").AddComponent<ParticleSystem>();
    fountain.duration = 3;
    fountain.startLifetime = 1.5f;
    fountain.gameObject.AddComponent<LevelResetter>().resetTime = 2;
    var paused = new GameObject("Paused").AddComponent<ParticleSystem>();
    paused.gameObject.AddComponent<ParticleSystemRenderer>();
    paused.gameObject.AddComponent<ParticleNoTimeScale>();
    Assert.Equal(1, paused.GetComponent<ParticleSystemRenderer>().sortingOrder);
    Frames(9);
    // The firework is still alive at 0.9 s and gone by 2.9 s.
    Assert.True(firework);
    Frames(20);
    Assert.False(firework);
    // The fountain, with resetTime 2, still plays at 2.9 s, is stopped at 3.1 s and plays again by
    // 8.8 s.
    Assert.True(fountain.isPlaying);
    Frames(2);
    Assert.False(fountain.isPlaying);
    Frames(57);
    Assert.True(fountain.isPlaying);
    // The paused-mode particles have not advanced at normal time scale, but at time scale 0 one
    // frame moves them by 0.1.
    Assert.Equal(0, paused.time);
    Time.timeScale = 0;
    Frames(1);
    Assert.Equal(0.1f, paused.time);
  }

  [Fact]
  public void ItemModelComesBackAfterTheRespawnTime() {
    var spawn = new GameObject("Spawn").AddComponent<PickUpItemsSpawn>();
    spawn.itemModel = Scene.Child("Model", spawn.gameObject, false);
    spawn.timeToRespawn = 1;
    Frames(1);
    spawn.SetTimer();
    // With a respawn time of 1 s, the model is still hidden 0.9 s after SetTimer and is back by
    // 1.2 s.
    Frames(9);
    Assert.False(spawn.itemModel.activeSelf);
    Frames(3);
    Assert.True(spawn.itemModel.activeSelf);
  }
}
