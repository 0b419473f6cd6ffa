/*
 * Destroys the whole root hierarchy of this particle system once the system's duration, read at
 * Start, has counted down to zero.
 */
using UnityEngine;

public class KillFireworks : MonoBehaviour {
  private ParticleSystem pSystem;
  private bool isAlive;
  private float duration;

  void Start() {
    this.pSystem = this.GetComponent<ParticleSystem>();
    this.duration = this.pSystem.duration;
  }

  void Update() {
    if (this.duration>0) {
      this.duration-=Time.deltaTime;
    } else {
      Destroy(this.transform.root.gameObject);
    }
  }
}
