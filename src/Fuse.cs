/*
 * A 2D fuse burns down over `timer` seconds once Play is called. While playing, each frame lowers
 * the remaining time, shrinks the fuse sprite's fill in proportion, and calls PlayEffect when the
 * time reaches zero. Play starts the child TweenPosition, the sparks and the looping fuse sound on
 * the shared TaldevexSoundPlayer. PlayEffect swaps the sparks for the effect and stops that loop.
 * Stop returns every piece to its starting state so that Play can run again.
 */
using UnityEngine;

public class Fuse : MonoBehaviour {
  public PetardType type;
  public FuseWorkType fuseWorkTime;
  public GameObject effectObject;
  public GameObject sparksObject;
  public UI2DSprite fuseSprite;
  public UI2DSprite petardSprite;
  public Sprite spriteBoomOn;
  public Sprite spriteBoomOff;
  public AudioClip fuseSound;
  public AudioClip effectSound;
  public PlaySound soundScript;
  private TweenPosition moveScript;
  private bool isPlay;
  public float timer = 5.0f;
  private float tmpTimer;
  private bool toggleCamera;
  private float startSpriteFill;

  void Start() {
    this.fuseSprite = this.GetComponent<UI2DSprite>();
    this.moveScript = this.GetComponentInChildren<TweenPosition>();
    this.tmpTimer = this.timer;
    // The fill captured here counts as a full fuse, and later fills scale from it. For example,
    // with a start fill of 0.8, a timer of 5 and 2 s left, the fill is 0.8 * 2 / 5 = 0.32.
    this.startSpriteFill = this.fuseSprite.fillAmount;
  }

  void Update() {
    if (this.isPlay) {
      this.UpdateTimer();
    }
  }

  private void UpdateTimer() {
    this.tmpTimer-=Time.deltaTime;
    // Clamping pins the remaining time at exactly 0, so the equality test below can match.
    this.tmpTimer = Mathf.Clamp(this.tmpTimer, 0, this.timer);
    this.fuseSprite.fillAmount = this.startSpriteFill * this.tmpTimer / this.timer;

    // The remaining time stays at 0 while isPlay is still true, so checking the effect object
    // keeps PlayEffect to one call per burn.
    if (this.tmpTimer == 0 && !this.effectObject.activeSelf) {
      this.PlayEffect();
    }

    if ((this.type == PetardType.FireworkOff) || (this.type == PetardType.FireworkOn)) {
      if (this.tmpTimer <= this.timer * 0.3f && !this.toggleCamera) {
        this.toggleCamera = true;
      }
    }
  }

  public void PlayEffect() {
    this.effectObject.SetActive(true);
    this.sparksObject.SetActive(false);
    TaldevexSoundPlayer.Instance.StopLoopSound();
    if ((this.type == PetardType.Petard) || (this.type == PetardType.FireworkOff)) {
      this.petardSprite.enabled = false;
    }
    TaldevexSoundPlayer.Instance.PlaySound(this.effectSound.name);
  }

  public void Play() {
    // The guard keeps repeated Play calls from restarting the tween or the loop sound.
    if (!this.isPlay) {
      this.isPlay = true;
      this.moveScript.PlayForward();

      this.sparksObject.SetActive(true);
      TaldevexSoundPlayer.Instance.PlayLoopSound(fuseSound);
    }
  }

  public void Stop() {
    if (this.isPlay) {
      this.isPlay = false;

      this.sparksObject.SetActive(false);
      this.moveScript.enabled = false;
      this.moveScript.ResetToBeginning();
      // Restoring the timer and fill lets the next Play burn the full length again.
      this.tmpTimer = this.timer;
      this.fuseSprite.fillAmount = this.startSpriteFill;
      this.petardSprite.enabled = true;
      this.toggleCamera = false;
      this.effectObject.SetActive(false);

      // soundScript is optional. Resetting it lets its play-once sounds fire again on the next
      // burn.
      if (this.soundScript) {
        this.soundScript.Reset();
      }
    }
  }

}
