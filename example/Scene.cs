/*
 * Builds the game's whole object tree under one inactive root, fills every component reference,
 * and then activates the root so that the engine wakes everything in one pass. Ship keeps the
 * enemy for Target and Hit. Child and Add are the building blocks: each new object gets its parent
 * before its own active flag, so an inactive ancestor decides when its components wake. Petard
 * builds the three throwable prefabs under an inactive Prefabs object, so that only their
 * Instantiate clones ever run. Hit throws through TaldevexGame, advances one half-second frame and
 * then hands a contact to the newest Fuse3D.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host's part: the objects that the game's scene would hold, wired as the inspector would
/// wire them, and a hit handed over as physics would hand it.
/// </summary>
public static class Scene {
  public static EnemyShip Ship;

  /// <summary>
  /// The parent is set before SetActive, so SetActive compares against the parent's state and wakes
  /// nothing while the parent is inactive.
  /// </summary>
  public static GameObject Child(string name, GameObject parent, bool active = true) {
    var obj = new GameObject(name);
    obj.transform.parent = parent.transform;
    obj.SetActive(active);
    return obj;
  }

  /// <summary>
  /// The stub's AddComponent wakes a behaviour at once only when its object is active in the
  /// hierarchy. Under Build's inactive root, Awake therefore waits for the final SetActive.
  /// </summary>
  public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() {
    return Child(name, parent, active).AddComponent<T>();
  }

  /// <summary>
  /// The scene is built inactive and then activated, so every Awake sees its fields set.
  /// </summary>
  public static void Build() {
    var scene = new GameObject("Scene");
    scene.SetActive(false);
    var cam = Child("Main Camera", scene);
    cam.tag = "MainCamera";
    cam.AddComponent<Camera>();
    var gyro = cam.AddComponent<GyroController>();
    // A disabled behaviour is never Running, so GyroController.Update does nothing until something
    // enables it.
    gyro.enabled = false;

    var player = Add<TaldevexSoundPlayer>("Sounds", scene);
    player.oneShotSoundsSource = player.gameObject.AddComponent<AudioSource>();
    player.loopSoundSource = player.gameObject.AddComponent<AudioSource>();
    player.sources = new[] { player.oneShotSoundsSource, player.loopSoundSource };

    var ui = Child("UI", scene);
    var select = ui.AddComponent<TaldevexSelect>();
    select.selectContainer = Child("Select", ui);
    select.select3D = Child("Select 3D", scene);
    // Each array holds three entries, one per item; the loop below fills them together, so the
    // same index means the same item in all of them.
    select.selectItems = new GameObject[3];
    select.selectItems3D = new GameObject[3];
    var game = Add<TaldevexGame>("Game", ui);
    select.gameContainer = game.gameObject;
    game.HypnoPanel = Add<Hipnotizer>("Hypno", select.gameContainer);
    game.throwSpeed = 20;
    game.petards = new GameObject[3];
    var prefabs = Child("Prefabs", scene, false);
    for (int i = 0; i < 3; i++) {
      select.selectItems[i] = Child("Item " + i, select.selectContainer, false);
      // Only the first 3D item starts shown, and every 2D item starts hidden.
      select.selectItems3D[i] = Child("Item 3D " + i, select.select3D, i == 0);
      // The cast turns 0, 1 and 2 into Petard, FireworkOff and FireworkOn, so petards[i] matches
      // select item i.
      game.petards[i] = Petard((PetardType)i, prefabs);
    }
    // There is one multiplier per item, in the same order as the items.
    ui.AddComponent<RewardedVideoController>().itemRewardMultipliers = new[] { 1, 2, 3 };

    var checker = Add<GyroChecker>("Controls", ui);
    select.controlContainer = checker.gameObject;
    checker.gyroObject = Child("Gyro", select.controlContainer);
    checker.gyroObject.AddComponent<Collider>();
    checker.gyroLabel = Child("No gyro", select.controlContainer, false);
    checker.gyroScript = gyro;
    checker.touchScript = Add<TouchPad>("JoyStick", ui);
    checker.touchScript.enabled = false;
    select.JoyStick = checker.touchScript.gameObject;

    select.endContainer = Child("End", ui, false);
    select.Score = Add<UILabel>("Score", select.endContainer);
    select.Currency = Add<UILabel>("Currency", select.endContainer);

    // Four towers, then the ship itself as target 4; each has a health bar on a canvas.
    Ship = Add<EnemyShip>("Ship", scene);
    // Four towers with 60 health each, and five canvases: one per tower and a fifth for the ship
    // itself.
    Ship.towers = new EnemyTower[4];
    Ship.towersHealth = new[] { 60, 60, 60, 60 };
    Ship.mainHealth = 100;
    Ship.Canvases = new GameObject[5];
    for (int i = 0; i < 5; i++) {
      // For i = 4 the EnemyTower goes on the ship's own object, not on a child. That object's
      // Collider is the one hit once Target falls through to the ship.
      var tower = i < 4 ? Add<EnemyTower>("Tower " + i, Ship.gameObject) : Ship.gameObject.AddComponent<EnemyTower>();
      tower.gameObject.AddComponent<Collider>();
      tower.Num = i;
      tower.Ship = i == 4;
      tower.hp = Add<Slider>("Canvas", tower.gameObject);
      Ship.Canvases[i] = tower.hp.gameObject;
      // The ship's own tower stays out of towers, so DestroyTower's advance loop stops at
      // towers.Length, which is 4, and that value selects the ship.
      if (i < 4) {
        Ship.towers[i] = tower;
      }
    }
    scene.SetActive(true);
  }

  private static GameObject Petard(PetardType type, GameObject prefabs) {
    // The prefab lives under the inactive Prefabs object, so its Fuse3D never wakes and
    // FindObjectsOfType in Hit skips it.
    var fuse = Add<Fuse3D>("Petard " + type, prefabs);
    fuse.gameObject.AddComponent<Rigidbody>();
    fuse.type = type;
    fuse.timer = 3;
    fuse.bodyObject = Child("Body", fuse.gameObject);
    fuse.wickObject = Child("Wick", fuse.gameObject);
    // The effect and sparks start hidden, as does the tween below.
    fuse.effectObject = Child("Effect", fuse.gameObject, false);
    fuse.sparksObject = Child("Sparks", fuse.gameObject, false);
    Add<TweenPosition>("Tween", fuse.gameObject).enabled = false;
    fuse.fuseSound = new AudioClip { name = "fuse" };
    fuse.effectSound = new AudioClip { name = "boom" };
    // Figures stand on layer 8.
    fuse.target = 1 << 8;
    fuse.sphereRadius = 3;
    return fuse.gameObject;
  }

  public static GameObject Target() {
    // currentTarget 0 to 3 picks a tower. After all four are destroyed it reaches 4, and the
    // ship's own object is returned.
    return Ship.currentTarget < 4 ? Ship.towers[Ship.currentTarget].gameObject : Ship.gameObject;
  }

  /// <summary>
  /// A throw; half a second later its petard touches the target.
  /// </summary>
  public static void Hit(GameObject target) {
    // Throw instantiates the petard chosen by TaldevexGame.Open, so Open must have run before the
    // first Hit.
    TaldevexGame.Instance.Throw();
    Engine.Frame(0.5f);
    // Clones are appended to Engine.objects, so Last is the most recent active Fuse3D. The
    // Collision carries only the target object.
    Object.FindObjectsOfType<Fuse3D>().Last().gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
  }
}
