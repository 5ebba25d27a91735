/// <summary>
/// A server's status as the server list gives it (PBViewServer.status, ServerItem.hotType): -1 is
/// down for maintenance (DataSysLocalAccount.IsServerMaintain).
/// </summary>
public enum ServerState
{
    DEV = -1,
    HOT = 0,
    NEW = 1,
}
