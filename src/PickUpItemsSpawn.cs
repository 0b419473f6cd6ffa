/*
 * Re-shows itemModel a set time after SetTimer is called. SetTimer loads respawnTimer from
 * timeToRespawn and clears isSpawn. Update then counts down, and at zero reactivates the model and
 * sets isSpawn again. This component never hides the model itself.
 */
using UnityEngine;

public class PickUpItemsSpawn : MonoBehaviour {
  public GameObject itemModel;
  public float timeToRespawn;
  public float respawnTimer;
  
  public bool isSpawn;

  void Start() {
    this.isSpawn = true;
  }

  void Update() {
    if (!this.isSpawn) {
      this.UpdateTimer();
    }
  }

  private void UpdateTimer() {
    // With timeToRespawn at 0, the model comes back on the first Update after SetTimer.
    if (this.respawnTimer>0) {
      this.respawnTimer-=Time.deltaTime;
    } else {
      this.isSpawn = true;
      this.itemModel.SetActive(true);
    }
  }

  public void SetTimer() {
    this.respawnTimer = this.timeToRespawn;
    this.isSpawn = false;
  }
}
