/// <summary>
/// Chooses when a PlaySound plays: on particle spawn, on particle death, or by time.
/// </summary>
public enum SoundPlayTime {
  Spawn,
  Death,
  ByTime
}
