/*
 * Exercises the Taldevex game scene on HostTest's 0.1 s frames: the item selector, the choice of
 * touch or gyro control, a thrown petard's fuse and blast, hits scored on a ship's towers and
 * hull, and the end screen. Most tests start from Round, which builds the scene, steps right to an
 * item and calls Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : HostTest {
  [Fact]
  public void SelectShowsEntryZeroAndSwitchesWrap() {
    Scene.Build();
    Frames(1);
    var select = TaldevexSelect.Instance;
    Assert.True(select.selectContainer.activeSelf && select.selectItems[0].activeSelf);
    Assert.False(select.gameContainer.activeSelf || select.controlContainer.activeSelf || select.JoyStick.activeSelf);
    // Left from index 0 wraps round to index 2, switching the flat and the 3D entry together;
    // right from 2 then wraps back to 0.
    select.SwitchLeft();
    Assert.True(select.selectItems[2].activeSelf && select.selectItems3D[2].activeSelf);
    Assert.False(select.selectItems[0].activeSelf || select.selectItems3D[0].activeSelf);
    select.SwitchRight();
    Assert.Equal(0, select.itemIndex);
    Assert.True(select.selectItems[0].activeSelf && select.selectItems3D[0].activeSelf);
    Assert.False(select.selectItems[2].activeSelf);
  }

  [Fact]
  public void ControlsFollowTheChoice() {
    // With no gyroscope reported, the control screen shows the gyro label and disables the gyro
    // choice's collider, and Load picks touch control.
    SystemInfo.supportsGyroscope = false;
    Scene.Build();
    Frames(1);
    var select = TaldevexSelect.Instance;
    var checker = GyroChecker.Instance;
    select.ShowSelectControls();
    Frames(1);
    Assert.True(checker.gyroLabel.activeSelf);
    Assert.False(checker.gyroObject.GetComponent<Collider>().enabled);
    select.Load();
    Assert.True(checker.touchScript.enabled);
    Assert.False(checker.gyroScript.enabled);
    checker.SelectGyro();
    select.Load();
    Assert.True(checker.gyroScript.enabled && Input.gyro.enabled);
    // Attitude (0, 1, 0, 0) is a half turn about the y axis, taking forward (0, 0, 1) to z = -1,
    // which the camera matches after one frame.
    Input.gyro.attitude = new Quaternion(0, 1, 0, 0);
    Frames(1);
    Assert.Equal(-1, Camera.main.transform.forward.z, 3);
    // Quitting the application turns the device gyroscope back off.
    checker.gameObject.SendMessage("OnApplicationQuit");
    Assert.False(Input.gyro.enabled);
  }

  [Fact]
  public void LoadOpensTheGameWithTheChosenItem() {
    var select = Round(1);
    Assert.True(select.gameContainer.activeSelf && select.JoyStick.activeSelf && TaldevexGame.Instance.isStart);
    Assert.False(select.selectContainer.activeSelf || select.controlContainer.activeSelf);
    Assert.True(GyroChecker.Instance.touchScript.enabled);
    TaldevexGame.Instance.Throw();
    Assert.Equal(PetardType.FireworkOff, Object.FindObjectsOfType<Fuse3D>().Single().type);
  }

  [Fact]
  public void ThrownPetardLightsBlastsAndIsGone() {
    Round(0);
    TaldevexGame.Instance.Throw();
    Frames(1);
    var fuse = Object.FindObjectsOfType<Fuse3D>().Single();
    var player = TaldevexSoundPlayer.Instance;
    // One frame after the throw the petard moves at 20 along z with its sparks and wick tween
    // running, and the looped "fuse" sound plays.
    Assert.Equal(20, fuse.GetComponent<Rigidbody>().velocity.z, 3);
    Assert.True(fuse.sparksObject.activeSelf && fuse.GetComponentInChildren<TweenPosition>().enabled);
    Assert.True(player.loopSoundSource.isPlaying);
    Assert.Equal("fuse", player.loopSoundSource.clip.name);
    // 30 frames are 3 s, and by then the petard has blasted: effect and wick show, body and sparks
    // hide, the loop stops and "boom" is the last one-shot.
    Frames(30);
    Assert.True(fuse.effectObject.activeSelf && fuse.wickObject.activeSelf && TaldevexGame.Instance.boom);
    Assert.False(fuse.bodyObject.activeSelf || fuse.sparksObject.activeSelf || player.loopSoundSource.isPlaying);
    Assert.Equal("boom", player.oneShotSoundsSource.played.Last().name);
    // Two seconds later the petard is destroyed, which Unity's bool conversion reports as false.
    Frames(20);
    Assert.False(fuse);
    TaldevexGame.Instance.petards[0].GetComponent<Fuse3D>().timer = 8;
    TaldevexGame.Instance.Throw();
    Frames(51);
    Assert.False(player.loopSoundSource.isPlaying);
  }

  [Fact]
  public void EndShowsScoreAndCurrency() {
    var select = Round(1);
    Scene.Hit(Scene.Target());
    select.ShowEnd();
    Assert.True(select.endContainer.activeSelf);
    Assert.False(select.gameContainer.activeSelf || select.JoyStick.activeSelf || TaldevexGame.Instance.HypnoPanel.gameObject.activeSelf);
    // After one hit worth 5, the score label reads 5 and the currency label 10.
    Assert.Equal("5", select.Score.text);
    Assert.Equal("10", select.Currency.text);
  }

  [Fact]
  public void HitsCountOnTheCurrentTargetUntilTheShipFalls() {
    var select = Round(0);
    var ship = Scene.Ship;
    var first = ship.towers[0];
    // Tower 1 is not the current target, so hitting it adds no score.
    Scene.Hit(ship.towers[1].gameObject);
    Assert.Equal(0, TaldevexGame.Instance.Score);
    Assert.Equal(60, ship.towersHealth[1]);
    Scene.Hit(first.gameObject);
    // A second contact of the same petard counts for nothing.
    Object.FindObjectsOfType<Fuse3D>().Last().gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = first.gameObject });
    Assert.Equal(55, ship.towersHealth[0]);
    Assert.Equal(5, TaldevexGame.Instance.Score);
    // This loop and the later ones rely on Unity's destroyed-object check and run until the hit
    // object is gone; tower 0 falling brings the score to 80 and moves the target to 1.
    while (first) {
      Scene.Hit(first.gameObject);
    }
    Assert.Equal(80, TaldevexGame.Instance.Score);
    Assert.Equal(1, ship.currentTarget);
    while (ship.currentTarget < 4) {
      Scene.Hit(Scene.Target());
    }
    // Once target 4 is reached, a hull hit takes main health to 95 and the score to 330; sinking
    // the ship gives 570, hides canvas 4 and shows the end screen.
    Scene.Hit(ship.gameObject);
    Assert.Equal(95, ship.mainHealth);
    Assert.Equal(330, TaldevexGame.Instance.Score);
    while (ship) {
      Scene.Hit(ship.gameObject);
    }
    Assert.Equal(570, TaldevexGame.Instance.Score);
    Assert.False(ship.Canvases[4].activeSelf);
    Assert.True(select.endContainer.activeSelf);
  }

  [Fact]
  public void ShellsWearTowersDownAndBarsShowHealth() {
    Round(0);
    var ship = Scene.Ship;
    var shell = new GameObject("Shell") { tag = "shell" };
    shell.AddComponent<Shell>().damage = 30;
    var second = ship.towers[1];
    second.gameObject.SendMessage("OnTriggerEnter", shell.AddComponent<Collider>());
    Frames(1);
    // A 30-damage shell leaves tower 1's bar at 0.5 while the hull's bar stays full.
    Assert.Equal(0.5f, second.hp.value);
    Assert.Equal(1f, ship.GetComponent<EnemyTower>().hp.value);
    for (int i = 0; i < 2; i++) {
      second.gameObject.SendMessage("OnTriggerEnter", shell.GetComponent<Collider>());
    }
    Assert.False(second);
    Assert.Equal(0, ship.currentTarget);
    // Tower 1 is already gone, so destroying tower 0 moves the target from 0 straight to 2.
    for (int i = 0; i < 2; i++) {
      ship.towers[0].gameObject.SendMessage("OnTriggerEnter", shell.GetComponent<Collider>());
    }
    Assert.Equal(2, ship.currentTarget);
  }
}
