using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and runs frames of 0.1 s, as the host does.</summary>
public abstract class HostTest {
  protected HostTest() {
    Engine.Clear();
  }

  protected static void Frames(int count) {
    for (int i = 0; i < count; i++) {
      Engine.Frame(0.1f);
    }
  }

  /// <summary>The example's scene, the select item at that index and the round started.</summary>
  protected static TaldevexSelect Round(int item) {
    Scene.Build();
    Frames(1);
    var select = TaldevexSelect.Instance;
    for (int i = 0; i < item; i++) {
      select.SwitchRight();
    }
    select.Load();
    return select;
  }
}
