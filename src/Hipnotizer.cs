using UnityEngine;

public class Hipnotizer : MonoBehaviour {
  public static Hipnotizer I;

  /// <summary>
  /// The round's score. TaldevexGame.Score reads and writes this one value.
  /// </summary>
  public int Score;

  void Awake() {
    I = this;
  }
}
