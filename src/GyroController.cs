using UnityEngine;

public class GyroController : MonoBehaviour {

  void Update() {
    // While the gyro is on, the transform follows the device's attitude.
    if (Input.gyro.enabled) {
      this.transform.rotation = Input.gyro.attitude;
    }
  }

  public void EnableGyro() {
    Input.gyro.enabled = true;
  }

  public void DisableGyro() {
    Input.gyro.enabled = false;
  }
}
