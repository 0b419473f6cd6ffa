// Stand-in for NGUI's widgets, Unity UI's Slider and the Standard Assets' TouchPad: plain holders,
// not those packages, written for this project. Nothing is drawn or animated.
using UnityEngine;

public class UILabel : MonoBehaviour {
  public string text;
}

public class UI2DSprite : MonoBehaviour {
  public float fillAmount = 1;
}

public class TweenPosition : MonoBehaviour {
  public void PlayForward() {
    this.enabled = true;
  }

  public void ResetToBeginning() {
  }
}

namespace UnityEngine.UI {
  public class Slider : MonoBehaviour {
    public float value;
  }
}

namespace UnityStandardAssets.CrossPlatformInput {
  public class TouchPad : MonoBehaviour {
  }
}
