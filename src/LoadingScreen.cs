/*
 * Shows a loading panel while a level loads and hides it afterwards, polling
 * Application.isLoadingLevel every frame. With dontDestroy set, the object survives scene loads,
 * and a later copy destroys itself, keeping the first as Instance. Without it, each new one
 * replaces Instance. LabelUpdate is started from outside to animate dots on the label, and Hide
 * resets that animation.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour {
  public static LoadingScreen Instance;

  public bool dontDestroy;
  public string labelPerfix = "Loading";
  public float labelUpdateTime = 1;

  public GameObject loadingScreen;
  public UILabel loadingLabel;
  public bool isShown = false;

  private float labelUpdateTimer;
  private int maxPoints = 3;
  private int currentPoints;

  void Awake() {
    if (this.dontDestroy) {
      DontDestroyOnLoad(this.gameObject);
      if (Instance!=null) {
        Destroy(this.gameObject);
      } else {
        Instance = this;
      }
    } else{
      Instance = this;
    }
    this.loadingScreen.SetActive(false);
    this.loadingLabel.text = this.labelPerfix;
  }

  void Update() {
    // Show and Hide run only on a change of loading state, so each runs once per load rather than
    // every frame.
    if (Application.isLoadingLevel && !isShown) {
      Show();
    } else if (!Application.isLoadingLevel && isShown) {
      Hide();
    }
  }

  public void Show() {
    this.loadingScreen.SetActive(true);
    this.isShown = true;
    this.loadingLabel.text = labelPerfix;
  }

  public void Hide() {
    this.loadingScreen.SetActive(false);
    this.isShown = false;
    this.labelUpdateTimer = 0f;
    this.loadingLabel.text = labelPerfix;
    this.currentPoints = 0;
    this.StopCoroutine("LabelUpdate");
  }

  /// <summary>
  /// Each tick waits labelUpdateTime in real time, so a zero timeScale does not freeze it. With
  /// prefix "Loading" and maxPoints 3, the label reads "Loading.", "Loading..", "Loading...", then
  /// the fourth tick (count 4 &gt; 3) goes back to "Loading".
  /// </summary>
  public IEnumerator LabelUpdate() {
    yield return new WaitForSecondsRealtime(this.labelUpdateTime);
    currentPoints++;
    if (currentPoints > this.maxPoints) {
      currentPoints = 0;
      this.loadingLabel.text = labelPerfix;
    } else {
      this.loadingLabel.text += ".";
    }
    // The coroutine restarts itself by string name, which is the form that
    // StopCoroutine("LabelUpdate") in Hide acts on.
    this.StartCoroutine("LabelUpdate");
  }
}
