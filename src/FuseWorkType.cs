/// <summary>
/// Declares no members, so its only value is the default zero.
/// </summary>
public enum FuseWorkType {
}
