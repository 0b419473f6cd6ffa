/// <summary>
/// Petard kinds, one per select item; Scene.Petard casts indexes 0 to 2 into them.
/// </summary>
public enum PetardType {
  Petard,
  FireworkOff,
  FireworkOn
}
