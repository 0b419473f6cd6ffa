/*
 * Keeps one reward multiplier per item, reachable through the static Instance set in Awake, and
 * returns a multiplier by item index.
 */
using UnityEngine;

public class RewardedVideoController : MonoBehaviour {
  public static RewardedVideoController Instance;

  public int[] itemRewardMultipliers;

  void Awake() {
    Instance = this;
  }

  public int GetItemRewardMultiplierByIndex(int index) {
    return this.itemRewardMultipliers[index];
  }
}
