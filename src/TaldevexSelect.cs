/*
 * Drives item selection and the switches between the selection, game and end screens. selectItems
 * and selectItems3D are parallel arrays sharing itemIndex, and SwitchLeft and SwitchRight wrap
 * around, hiding the old entry and showing the new one in both. Load opens the chosen item through
 * TaldevexGame and shows the game with its joystick. ShowEnd shows Hipnotizer's score and a
 * currency value scaled by the chosen item's reward multiplier.
 */
using UnityEngine;

public class TaldevexSelect : MonoBehaviour {
  public static TaldevexSelect Instance;

  public GameObject selectContainer;
  public GameObject select3D;
  public GameObject controlContainer;
  public GameObject gameContainer;
  public GameObject endContainer;
  public GameObject[] selectItems;
  public GameObject[] selectItems3D;
  private int maxIndex;
  private int prevIndex;
  public int itemIndex;
  public UILabel Score;
  public UILabel Currency;
  public GameObject JoyStick;

  void Awake() {
    Instance = this;
    // The wrap limit comes from selectItems alone, so selectItems3D needs at least as many
    // entries.
    this.maxIndex = selectItems.Length - 1;
    // itemIndex starts at 0, so only item 0 is switched on here; the others keep their scene
    // state.
    this.selectItems[0].SetActive(true);
  }

  void Start() {
    this.JoyStick.SetActive(false);
    this.ShowSelect();

  }

  void Update() {
  }

  public void SwitchLeft() {
    this.prevIndex = this.itemIndex;
    // With 3 items (maxIndex 2), stepping left from 0 wraps to 2.
    if (this.itemIndex == 0) {
      this.itemIndex = this.maxIndex;
    } else {
      this.itemIndex -= 1;
    }
    // Hiding before showing matters with a single item: prevIndex equals itemIndex, and this order
    // leaves it visible.
    this.selectItems[this.prevIndex].SetActive(false);
    this.selectItems[this.itemIndex].SetActive(true);
    this.selectItems3D[this.prevIndex].SetActive(false);
    this.selectItems3D[this.itemIndex].SetActive(true);
  }

  public void SwitchRight() {
    this.prevIndex = this.itemIndex;
    // Stepping right from maxIndex wraps to 0.
    if (this.itemIndex == this.maxIndex) {
      this.itemIndex = 0;
    } else {
      this.itemIndex += 1;
    }
    this.selectItems[this.prevIndex].SetActive(false);
    this.selectItems[this.itemIndex].SetActive(true);
    this.selectItems3D[this.prevIndex].SetActive(false);
    this.selectItems3D[this.itemIndex].SetActive(true);
  }

  public void ShowSelect() {
    this.selectContainer.SetActive(true);
    this.gameContainer.SetActive(false);
    this.controlContainer.SetActive(false);
  }

  public void ShowSelectControls() {
    this.controlContainer.SetActive(true);
  }

  public void ShowGame() {
    this.selectContainer.SetActive(false);
    this.gameContainer.SetActive(true);
    this.controlContainer.SetActive(false);
  }

  public void JoyStickOff() {
    this.JoyStick.SetActive(false);
  }

  public void Load() {
    TaldevexGame.Instance.Open(itemIndex);
    ShowGame();
    this.JoyStick.SetActive(true);
  }

  public void ShowEnd() {
    this.gameContainer.SetActive(false);
    this.endContainer.SetActive(true);
    this.JoyStick.SetActive(false);
    TaldevexGame.Instance.HypnoPanel.gameObject.SetActive(false);
    this.Score.text = Hipnotizer.I.Score.ToString();
    // Currency is score times the selected item's multiplier; a score of 40 with a multiplier of 2
    // shows 80.
    this.Currency.text = (Hipnotizer.I.Score * RewardedVideoController.Instance.GetItemRewardMultiplierByIndex(itemIndex)).ToString();
  }

}
