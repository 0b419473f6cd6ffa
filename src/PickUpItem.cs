/*
 * A billboard item. Start shows a random sprite from `items`, and Update turns the item toward the
 * main camera while it is not found and the game has started. StartBoom, called from Fuse3D's
 * blast, waits 0.1 s, shows items2 at the same index and plays the matching scream. Two seconds
 * later it restores the original sprite. items2 and screams therefore need at least as many
 * entries as items.
 */
using System.Collections;
using UnityEngine;

public class PickUpItem : MonoBehaviour {
  private TaldevexGame GS;
  public bool isFound = false;

  public SpriteRenderer SR;
  public Sprite[] items;
  public Sprite[] items2;
  public AudioClip[] screams;
  public bool change = false;
  public int indexSprite;
  public AudioSource Asource;

  void Start () {
    this.GS = TaldevexGame.Instance;
    // Random.Range with ints excludes the upper bound, so for 4 items the index is 0–3.
    this.indexSprite = Random.Range(0, this.items.Length);
    this.SR.sprite = this.items[this.indexSprite];
    
  }

  void Update () {
    if (!this.isFound && this.GS.isStart) {
      this.transform.LookAt(Camera.main.transform);
    }
  }

  public void StartBoom()
  {
    StartCoroutine(this.Boom());
  }

  IEnumerator Boom() {
    yield return new WaitForSeconds(0.1f);
    this.SR.sprite = this.items2[this.indexSprite];
    TaldevexSoundPlayer.Instance.PlaySound(this.screams[this.indexSprite]);
    this.StartCoroutine(this.ChangeSprite());
  }

  IEnumerator ChangeSprite() {
    yield return new WaitForSeconds(2f);
    this.SR.sprite = this.items[this.indexSprite];
  }

}
