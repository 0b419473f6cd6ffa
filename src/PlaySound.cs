/*
 * Plays its clip list through TaldevexSoundPlayer at a moment set by soundPlayTime. Sounds play on
 * enable or start with playFromStart, when the particle count rises (Spawn) or falls (Death), or
 * every `delay` seconds while particles exist (ByTime). PlaySounds plays all clips together and,
 * with playOneTime, blocks further plays until Reset, which Fuse.Stop calls to rearm it. In ByTime
 * mode, a positive duration stops the repeats after that many seconds of particle activity.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
  public SoundPlayTime soundPlayTime;
  public float delay;
  public float duration;
  public bool playFromStart;
  public AudioClip[] sounds;

  public bool playOneTime = true;
  private TaldevexSoundPlayer ac;
  private bool canPlay = true;
  private bool played;
  private bool soundPlayed;
  private int lastParticleCount = 0;
  private int particleCount;
  private float timer;
  private float durationTimer;
  public bool durationPlayed;

  void OnEnable() {
    if (this.playFromStart) {
      // On the first enable this runs before Start, while `ac` is still null. PlaySounds then
      // neither plays nor sets `played`, so the call in Start is the one that sounds.
      this.PlaySounds();
    }
  }

  void Start() {
    ac = TaldevexSoundPlayer.Instance;
    if (!ac) {
      canPlay = false;
      // With no sound player, canPlay stays false and Update never triggers anything.
      Debug.LogError("Audio controller not instantiated!");
    }

    if ((this.soundPlayTime == SoundPlayTime.ByTime) && (this.delay == 0)) {
      // A zero delay in ByTime mode defaults to the particle system's duration, so a 2 s system
      // repeats its sound every 2 s.
      this.delay = GetComponent<ParticleSystem>().duration;
    }

    if (this.duration > 0) {
      this.durationTimer = this.duration;
    }

    if (this.playFromStart) {
      this.PlaySounds();
    }
  }

  void Update() {
    if (this.canPlay) {
      if (this.soundPlayTime== SoundPlayTime.Spawn) {
        particleCount = GetComponent<ParticleSystem>().particleCount;
        // In Spawn mode sounds play when the particle count rises above last frame's count. In
        // Death mode they play when it falls.
        if (particleCount > lastParticleCount) {
          PlaySounds();
        }
        lastParticleCount = particleCount;
      }

      if (this.soundPlayTime== SoundPlayTime.Death) {
        particleCount = GetComponent<ParticleSystem>().particleCount;
        if (particleCount < lastParticleCount) {
          PlaySounds();
        }
        lastParticleCount = particleCount;
      }

      if ((this.soundPlayTime == SoundPlayTime.ByTime) && (GetComponent<ParticleSystem>().particleCount>0)) {
        // Both timers advance only while particles exist. With duration 3, delay 1 and playOneTime
        // off, sounds fire at about 1 s and 2 s. At 3 s durationPlayed is set before the delay
        // check, so no third sound plays.
        if (this.duration > 0) {
          this.durationTimer-=Time.deltaTime;
          if (this.durationTimer<=0) {
            this.durationPlayed = true;
            // Reloading durationTimer has no effect on playback until Reset clears durationPlayed.
            this.durationTimer = this.duration;
          }
        }
        if (!this.durationPlayed) {
          this.timer+=Time.deltaTime;
          if (this.timer>=this.delay) {
            PlaySounds();
            this.timer = 0;
          }
        }
      }
    }
  }

  private void PlaySounds() {
    // With playOneTime (the default), only the first call that finds the player plays, until Reset
    // clears played.
    if (!this.played) {
      if ((this.sounds.Length>0) && (ac)) {
        foreach (var item in sounds) {
          ac.PlaySound(item.name);
        }
      }
      // `played` is only set when the player exists, so a call made before Start does not use up
      // the single play.
      if (this.playOneTime && ac) {
        this.played = true;
      }
    }
  }

  public void Reset() {
    this.played = false;
    this.durationPlayed = false;
    this.timer = 0;
    if (this.duration > 0) {
      this.durationTimer = this.duration;
    }
  }
}
