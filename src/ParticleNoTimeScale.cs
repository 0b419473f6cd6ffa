/*
 * Keeps a particle system animating while the game is paused. When timeScale falls below 0.01, it
 * advances the simulation by unscaled frame time each frame. It also draws the system at sorting
 * order 1.
 */
using UnityEngine;

public class ParticleNoTimeScale : MonoBehaviour {
  private ParticleSystem particle;
  private ParticleSystemRenderer psRenderer;

  void Awake() {
    this.particle = this.GetComponent<ParticleSystem>();
    this.psRenderer = this.GetComponent<ParticleSystemRenderer>();
    psRenderer.sortingOrder = 1;
  }

  void Update () {
    if (Time.timeScale < 0.01f) {
        // withChildren is true, so child systems advance too; restart is false, so the simulation
        // continues from its current state.
        particle.Simulate(Time.unscaledDeltaTime, true, false);
    }
	}
}
