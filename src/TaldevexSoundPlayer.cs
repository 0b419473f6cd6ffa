/*
 * A central audio service reached through Instance. Awake loads every asset under Resources/Sounds
 * into a name-keyed dictionary, and playback always looks clips up there by name. One-shot sounds
 * share oneShotSoundsSource. A single looping sound at a time runs on loopSoundSource, which
 * StopLoopSound clears. MuteSounds acts only on the `sources` array.
 */
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TaldevexSoundPlayer : MonoBehaviour {
  public static TaldevexSoundPlayer Instance;

  public AudioSource oneShotSoundsSource;
  public AudioSource loopSoundSource;
  public AudioSource[] sources;

  private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
  
  private bool isSoundMuted;

  void Awake() {
    Instance = this;
    this.GetAllSounds();
  }

  void Start() {}

  void Update() {}

  private void GetAllSounds() {
    var audio = Resources.LoadAll(@"Sounds");
    if (audio.Length>0) {
      foreach (var item in audio) {
        // Each loaded asset is cast to AudioClip, so a non-clip asset throws InvalidCastException.
        // Two clips with the same name make Dictionary.Add throw ArgumentException.
        var clip = (AudioClip)item;
        this.sounds.Add(clip.name, clip);
      }
    } else {
      Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
    }
  }
  
  public void PlaySound(string clipName) {
    if (clipName.Length>0) {
      if (this.sounds.ContainsKey(clipName)) {
        this.oneShotSoundsSource.PlayOneShot(this.sounds[clipName]);
      } else {
        Debug.LogWarning("Can't find audioclip with name : "+clipName);
      }
    } else {
      Debug.LogWarning("Audioclip not attached to script");
    }
  }

  public void PlaySound(AudioClip clip) {
    if (clip) {
      // The passed clip only supplies a name. It must exist under Resources/Sounds, and the stored
      // clip with that name is the one played.
      if (this.sounds.ContainsKey(clip.name)) {
        this.oneShotSoundsSource.PlayOneShot(this.sounds[clip.name]);
      } else {
        Debug.LogWarning("Can't find audioclip with name : "+clip.name);
      }
    } else {
      Debug.LogWarning("Audioclip not attached to script");
    }
  }

  public void PlayLoopSound(AudioClip clip) {
    if (clip) {
      if (this.sounds.ContainsKey(clip.name)) {
        // While a loop is playing, any new request is ignored, even for a different clip. A caller
        // must call StopLoopSound first to switch loops.
        if (!this.loopSoundSource.isPlaying) {
          this.loopSoundSource.clip = this.sounds[clip.name];
          this.loopSoundSource.loop = true;
          this.loopSoundSource.Play();
        }
      } else {
        Debug.LogWarning("Can't find audioclip with name : "+clip.name);
      }
    } else {
      Debug.LogWarning("Audioclip not attached to script");
    }
  }

  public void StopLoopSound() {
    this.loopSoundSource.Stop();
    this.loopSoundSource.loop = false;
    // Clearing the clip and loop flag leaves the source idle, so the next PlayLoopSound starts
    // fresh.
    this.loopSoundSource.clip = null;
  }

  public void MuteSounds(bool flag) {
    // Only sources listed in this array are muted. The one-shot and loop sources are affected only
    // if they are assigned here.
    foreach (var item in this.sources) {
      item.mute = flag;
    }
  }
}
