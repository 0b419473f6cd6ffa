/*
 * Carries a single damage value and has no behaviour of its own.
 */
using UnityEngine;

public class Shell : MonoBehaviour {
  public int damage;
}
