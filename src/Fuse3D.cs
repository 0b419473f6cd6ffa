/*
 * A 3D petard or firework lights itself on Start and counts down like the 2D fuse. It also reacts
 * to collisions and removes itself after a fixed life span. The effect plays either when the timer
 * reaches zero or when the object hits the EnemyTower that its parent currently targets; that hit
 * also takes health and adds score through TaldevexGame. For Petard and FireworkOff, PlayEffect
 * also sweeps a sphere around the object and calls StartBoom on the PickUpItem of each collider
 * hit on the `target` layers.
 */
using UnityEngine;

public class Fuse3D : MonoBehaviour {
  public PetardType type;
  public FuseWorkType fuseWorkTime;
  public GameObject bodyObject;
  public GameObject wickObject;
  public GameObject effectObject;
  public GameObject sparksObject;
  public PlaySound soundScript;
  public AudioClip fuseSound;
  public AudioClip effectSound;
  private TweenPosition moveScript;
  private bool isPlay;
  public float timer = 5.0f;
  public bool boom = false;
  private float tmpTimer;
  public LayerMask target;
  public float sphereRadius;
  /// <summary>
  /// Every spawned Fuse3D is destroyed 5 s after Start, whether or not its effect has played. One
  /// that has not played it stops its fuse loop first.
  /// </summary>
  private float lifeTime = 5.0f;

  void Start() {
    this.moveScript = this.GetComponentInChildren<TweenPosition>();
    this.tmpTimer = this.timer;
    // Lighting happens at once on Start. Play's own guard stops a second call from restarting the
    // tween or sound.
    this.Play();
  }

  void Update() {
    if (this.isPlay) {
      this.UpdateTimer();
      this.LifeTimer();
    }
  }

  void OnCollisionEnter(Collision collision) {
    EnemyTower enemy = collision.gameObject.GetComponentInParent<EnemyTower>();
    if (enemy != null) {
      // Hits count only against the tower or ship that is the parent's current target, and only
      // until the fuse's effect has played.
      if (enemy.Parent.currentTarget == enemy.Num && !this.effectObject.activeSelf) {
        // Ship branch: each hit takes 5 from mainHealth and adds 10 score. At zero or below it
        // adds 50 more and destroys the ship. For example, 12 health falls to 7, then 2, then -3,
        // and the third hit destroys it.
        if (enemy.Ship) {
          enemy.Parent.mainHealth-=5;
          TaldevexGame.Instance.Score+=10;
          if (enemy.Parent.mainHealth<=0) {
            enemy.Parent.Canvases[4].SetActive(false);
            TaldevexGame.Instance.Score+=50;
            enemy.Parent.DestroyShip();
          }
        } else {
          // Tower branch: the health entry is chosen by the parent's currentTarget. Each hit takes
          // 5 and adds 5 score; at zero or below the tower is destroyed and 20 score is added.
          enemy.Parent.towersHealth[enemy.Parent.currentTarget]-=5;
          TaldevexGame.Instance.Score+=5;
          if (enemy.Parent.towersHealth[enemy.Parent.currentTarget]<=0) {
            enemy.DestroyTower();
            TaldevexGame.Instance.Score+=20;
          }
        }
        // The effect object is now active, so any further collisions fail the check above and
        // score nothing.
        this.PlayEffect();
      }
    }
  }

  private void UpdateTimer() {
    this.tmpTimer-=Time.deltaTime;
    this.tmpTimer = Mathf.Clamp(this.tmpTimer, 0, this.timer);

    if (this.tmpTimer == 0 && !this.effectObject.activeSelf) {
      this.PlayEffect();
    }
  }

  private void LifeTimer() {
    this.lifeTime-=Time.deltaTime;
    // lifeTime only counts down while isPlay is true.
    if (this.lifeTime<0) {
      // Once PlayEffect has run, the loop is already stopped, so it is only stopped here for an
      // unplayed fuse.
      if (!this.effectObject.activeSelf) {
        TaldevexSoundPlayer.Instance.StopLoopSound();
      }
      DestroyImmediate(this.gameObject);
    }
  }

  public void PlayEffect() {
    this.effectObject.SetActive(true);
    this.sparksObject.SetActive(false);
    TaldevexSoundPlayer.Instance.StopLoopSound();
    // This sets the game-wide flag, not this object's own `boom` field.
    TaldevexGame.Instance.boom = true;
    if ((this.type == PetardType.FireworkOn) || (this.type == PetardType.FireworkOff)) {
      this.wickObject.SetActive(false);
    }
    if ((this.type == PetardType.Petard) || (this.type == PetardType.FireworkOff)) {
      this.bodyObject.SetActive(false);
      // The sweep starts at the object's position with radius sphereRadius and travels
      // sphereRadius along its forward axis. Only layers in `target` are hit.
      var objs = Physics.SphereCastAll(this.transform.position, this.sphereRadius, this.transform.forward, this.sphereRadius, target);
      foreach (var item in objs) {
        // Each collider found is expected to carry a PickUpItem, whose delayed sprite-and-scream
        // reaction is started here.
        item.collider.gameObject.GetComponent<PickUpItem>().StartBoom();
      }
    }
    TaldevexSoundPlayer.Instance.PlaySound(this.effectSound.name);

  }

  public void Play() {
    if (!this.isPlay) {
      this.isPlay = true;
      this.moveScript.PlayForward();

      this.sparksObject.SetActive(true);
      TaldevexSoundPlayer.Instance.PlayLoopSound(fuseSound);
    }
  }

  public void KillObject() {
    DestroyImmediate(this.gameObject);
  }

}
