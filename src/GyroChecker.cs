/*
 * Holds the player's choice between gyroscope and touch control and applies it. SelectGyro and
 * SelectTouch record the choice; SetGyroChecker later enables the matching control script, and
 * quitting disables the gyro if it was chosen. On devices with no gyroscope, Start shows gyroLabel
 * and turns off the gyro option's collider so it cannot be picked.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GyroChecker : MonoBehaviour {
  public static GyroChecker Instance;

  private TaldevexGame GS;
  public GyroController gyroScript;
  public TouchPad touchScript;
  public GameObject gyroObject;
  public GameObject gyroLabel;
  private bool isGyro;

	void Awake () {
    Instance = this;
	}

  void Start() {
    this.GS = TaldevexGame.Instance;

    this.CheckSystem();
  }

  private void CheckSystem() {
    if (!SystemInfo.supportsGyroscope) {
      this.gyroLabel.SetActive(true);
      this.gyroObject.GetComponent<Collider>().enabled = false;
    }
  }

  public void SelectGyro() {
    this.isGyro = true;
    // The gyro is switched on right away, but gyroScript itself is only enabled later, by
    // SetGyroChecker.
    this.gyroScript.EnableGyro();
  }

  public void SelectTouch() {
    this.isGyro = false;
  }
  
  public void SetGyroChecker() {
    if (this.isGyro) {
      this.gyroScript.enabled = true;
    } else {
      this.touchScript.enabled = true;
    }
  }

  void OnApplicationQuit() {
    if (this.isGyro) {
      this.gyroScript.DisableGyro();
    }
  }

  public bool IsGyro() {
    return this.isGyro;
  }

}
