using UnityEngine;

public class EnemyShip : MonoBehaviour {
  /// <summary>
  /// The towers in target order. The ship's own EnemyTower has Ship set and Num equal to
  /// towers.Length, so it is the target once every tower is down.
  /// </summary>
  public EnemyTower[] towers;
  public int[] towersHealth;
  public int mainHealth;
  public int currentTarget;
  public GameObject[] Canvases;

  public void DestroyTower(int num) {
    // A tower that is already down stays down; shells and petards may still reach it.
    if (!this.towers[num]) {
      return;
    }
    Destroy(this.towers[num].gameObject);
    this.towers[num] = null;
    while (this.currentTarget < this.towers.Length && !this.towers[this.currentTarget]) {
      this.currentTarget++;
    }
  }

  public void DestroyShip() {
    Destroy(this.gameObject);
    TaldevexSelect.Instance.ShowEnd();
  }
}
