/*
 * On click with a non-empty levelName, starts loading that scene asynchronously. When a
 * LoadingScreen exists, it also starts the loading screen's dot animation and waits on the load.
 */
using System.Collections;

using UnityEngine;

[AddComponentMenu("NGUI/Examples/Load Level On Click Async")]
public class LoadLevelOnClickAsync : MonoBehaviour {
  public string levelName;

  void OnClick() {
    if (!string.IsNullOrEmpty(levelName)) {
      this.StartCoroutine(this.LoadNewLevel());
    }
  }

  IEnumerator LoadNewLevel() {
    AsyncOperation async = Application.LoadLevelAsync(levelName);

    if (LoadingScreen.Instance) {
      this.StartCoroutine(LoadingScreen.Instance.LabelUpdate());
      // The wait sits inside this branch. Without a loading screen the coroutine ends at once
      // while the load goes on by itself.
      yield return async;
    }
  }
}
