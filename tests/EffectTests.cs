/*
 * Drives the effect scripts through the stub engine. The tests cover a thrown petard's blast
 * reaching figures on the target layer, a UI fuse burning down, blasting and being reset by Stop,
 * and PlaySound's three trigger modes. Every check on sound counts clip names in
 * TaldevexSoundPlayer's one-shot source, through the played list of the stub AudioSource. Each
 * test builds the scene before adding its own objects, so that shared source exists first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : HostTest {
  private static int Played(string name) {
    return TaldevexSoundPlayer.Instance.oneShotSoundsSource.played.Count(c => c.name == name);
  }

  private static PickUpItem Figure(Vector3 position, Sprite calm, Sprite scared) {
    // Layer 8 matches the 1 << 8 mask that Scene.Petard gives each fuse, so the sphere cast can
    // include these figures.
    var figure = new GameObject("Figure") { layer = 8 };
    figure.transform.position = position;
    // SphereCastAll collects only Collider components, so a figure without one is never reached.
    figure.AddComponent<Collider>();
    var item = figure.AddComponent<PickUpItem>();
    item.SR = figure.AddComponent<SpriteRenderer>();
    item.items = new[] { calm };
    item.items2 = new[] { scared };
    item.screams = new[] { new AudioClip { name = "scream" } };
    return item;
  }

  [Fact]
  public void BlastScaresTheFiguresInTheCast() {
    Round(0);
    Sprite calm = new Sprite(), scared = new Sprite();
    // The camera sits at the origin with the default rotation, so throws go along +z. near lies
    // one unit off that line, and far lies ten units off it.
    var near = Figure(new Vector3(1, 0, 2), calm, scared);
    var far = Figure(new Vector3(10, 0, 0), calm, scared);
    Frames(1);
    // The direction from near at (1, 0, 2) to the camera at the origin is (-1, 0, -2)/√5, whose z
    // is about -0.89.
    Assert.True(near.transform.forward.z < -0.8f);
    TaldevexGame.Instance.Throw();
    Frames(32);
    Assert.Same(scared, near.SR.sprite);
    Assert.Same(calm, far.SR.sprite);
    Assert.Equal(1, Played("scream"));
    Frames(21);
    Assert.Same(calm, near.SR.sprite);
  }

  [Fact]
  public void FuseBurnsDownBlastsAndLightsAgainAfterStop() {
    Scene.Build();
    // A fresh object has no parent and is active, so Fuse's Awake runs here, before the fields
    // below are set; Start waits for Engine.Frame.
    var fuse = new GameObject("Fuse").AddComponent<Fuse>();
    // The starting fill is 0.8, and the assertion after Stop expects exactly this value back.
    fuse.gameObject.AddComponent<UI2DSprite>().fillAmount = 0.8f;
    var tween = Scene.Add<TweenPosition>("Tween", fuse.gameObject);
    tween.enabled = false;
    fuse.petardSprite = Scene.Add<UI2DSprite>("Petard", fuse.gameObject);
    // Sparks and effect start hidden, so the later asserts see Play and the blast switch them.
    fuse.sparksObject = Scene.Child("Sparks", fuse.gameObject, false);
    fuse.effectObject = Scene.Child("Effect", fuse.gameObject, false);
    fuse.effectObject.AddComponent<ParticleSystem>();
    fuse.soundScript = fuse.effectObject.AddComponent<PlaySound>();
    fuse.soundScript.playFromStart = true;
    fuse.soundScript.sounds = new[] { new AudioClip { name = "scream" } };
    fuse.fuseSound = new AudioClip { name = "fuse" };
    fuse.effectSound = new AudioClip { name = "boom" };
    var fill = fuse.GetComponent<UI2DSprite>();
    Frames(1);
    fuse.Play();
    Assert.True(tween.enabled && fuse.sparksObject.activeSelf && TaldevexSoundPlayer.Instance.loopSoundSource.isPlaying);
    Frames(20);
    Assert.Equal(0.48f, fill.fillAmount, 3);
    Frames(33);
    Assert.True(fuse.effectObject.activeSelf);
    Assert.False(fuse.sparksObject.activeSelf || fuse.petardSprite.enabled);
    Assert.Equal(1, Played("boom"));
    fuse.Stop();
    Assert.False(tween.enabled || fuse.effectObject.activeSelf);
    Assert.True(fuse.petardSprite.enabled);
    Assert.Equal(0.8f, fill.fillAmount);
    fuse.Play();
    Frames(51);
    Assert.Equal(2, Played("boom"));
    // Each blast plays the effect's sound once: the first from the script's Start, once it has found
    // the player; the second on enable, since Stop reset the script.
    Assert.Equal(2, Played("scream"));
  }

  private static PlaySound Sound(ParticleSystem particles, SoundPlayTime time, string clip) {
    var sound = particles.gameObject.AddComponent<PlaySound>();
    sound.soundPlayTime = time;
    sound.sounds = new[] { new AudioClip { name = clip } };
    return sound;
  }

  [Fact]
  public void SpawnAndDeathPlayEachOnTheirOwnChange() {
    Scene.Build();
    var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
    // Both sounds go on the particle object with playOneTime off, so only the count changes decide
    // when they play.
    Sound(particles, SoundPlayTime.Spawn, "boom").playOneTime = false;
    Sound(particles, SoundPlayTime.Death, "scream").playOneTime = false;
    Frames(1);
    // Raising the count from 0 to 3 is the change that should play only the Spawn clip. Dropping
    // it to 1 afterwards should add only the Death clip.
    particles.particleCount = 3;
    Frames(1);
    Assert.Equal(1, Played("boom"));
    Assert.Equal(0, Played("scream"));
    particles.particleCount = 1;
    Frames(1);
    Assert.Equal(1, Played("boom"));
    Assert.Equal(1, Played("scream"));
  }

  [Fact]
  public void ByTimeRepeatsForItsDurationAndPlayOneTimeOnceUntilReset() {
    Scene.Build();
    var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
    // The count is set before either sound is added, so neither sound ever sees a count of zero.
    particles.particleCount = 1;
    var repeat = Sound(particles, SoundPlayTime.ByTime, "boom");
    repeat.playOneTime = false;
    repeat.delay = 1;
    repeat.duration = 2.5f;
    // once leaves playOneTime and duration unset, so it plays a single time before Reset.
    var once = Sound(particles, SoundPlayTime.ByTime, "scream");
    once.delay = 1;
    Frames(35);
    Assert.Equal(2, Played("boom"));
    Assert.Equal(1, Played("scream"));
    // After Reset both sounds run again: boom rises from 2 to 3, and scream from 1 to 2.
    repeat.Reset();
    once.Reset();
    Frames(11);
    Assert.Equal(3, Played("boom"));
    Assert.Equal(2, Played("scream"));
  }
}
