using UnityEngine;

public class LevelResetter : MonoBehaviour {
  public float resetTime;
  private float endTime;
  private float timer;
  private bool startPlay;

  void Start() {
    if (this.resetTime>0) {
      // endTime = resetTime * startLifetime + duration. For example, 2 * 1.5 + 3 = 6 s.
      this.endTime = this.resetTime * this.GetComponent<ParticleSystem>().startLifetime + this.GetComponent<ParticleSystem>().duration;
    }
  }

  void Update() {
    if (this.resetTime>0) {
      this.timer+=Time.deltaTime;
      // Emission stops at endTime minus duration (3 s in that example). The timer restarts from 0
      // at endTime and the system plays again.
      if ((this.timer>=this.endTime-this.GetComponent<ParticleSystem>().duration) && this.GetComponent<ParticleSystem>().isPlaying) {
        this.GetComponent<ParticleSystem>().Stop();
      }
      if (this.timer>=this.endTime) {
        this.timer = 0;
        this.GetComponent<ParticleSystem>().Play();
      }
    } else {
      if (GetComponent<ParticleSystem>().isPlaying) {
        if (!this.startPlay) {
          this.startPlay = true;
        }
      } else {
        if (this.startPlay) {
          this.startPlay = false;
        }
      }
    }
  }
}
