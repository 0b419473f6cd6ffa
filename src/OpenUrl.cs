/*
 * A clickable object that opens andoidURL in the browser; it deactivates itself at Start when
 * `android` is false.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour {
  public string andoidURL;
  public string iosURL;
  public string wp8URL;
  public bool android = true;
  public bool IOS = true;
  public bool WP8 = true;

  void Start() {
    if (!this.android) {
      gameObject.SetActive(false);
    }
  }

  void OnClick() {
    Application.OpenURL(this.andoidURL);
  }
}
