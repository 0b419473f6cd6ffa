using UnityEngine;

public class TaldevexGame : MonoBehaviour {
  public static TaldevexGame Instance;

  public Hipnotizer HypnoPanel;
  /// <summary>
  /// One petard prefab per select item, in the same order.
  /// </summary>
  public GameObject[] petards;
  public float throwSpeed;
  public bool isStart;
  public bool boom;
  private GameObject petard;

  public int Score {
    get { return this.HypnoPanel.Score; }
    set { this.HypnoPanel.Score = value; }
  }

  void Awake() {
    Instance = this;
  }

  public void Open(int index) {
    this.petard = this.petards[index];
    this.isStart = true;
    GyroChecker.Instance.SetGyroChecker();
  }

  /// <summary>
  /// The game screen's throw button: the petard is spawned at the camera and thrown along its
  /// forward direction. It lights itself in its Start.
  /// </summary>
  public void Throw() {
    Transform cam = Camera.main.transform;
    GameObject thrown = Instantiate(this.petard, cam.position, cam.rotation);
    thrown.GetComponent<Rigidbody>().velocity = cam.forward * this.throwSpeed;
  }
}
