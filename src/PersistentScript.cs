/// <summary>
/// Marks a script that belongs to a pooled prefab: LogicSceneMgr.DespawnBattlePrefab only
/// disables it, where it destroys the scripts added during use.
/// </summary>
public interface PersistentScript
{
}
