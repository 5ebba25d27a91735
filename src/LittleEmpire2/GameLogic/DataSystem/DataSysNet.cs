using LittleEmpire2.Base.NetWork;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The network's state that other parts read: SaveMsg is the request kept to be sent again
    /// when the player retries after a network error. The last constructed instance is exposed
    /// through Instance.
    /// </summary>
    public class DataSysNet : DataSys
    {
        public static DataSysNet Instance;

        public HttpMsg SaveMsg;

        public DataSysNet(int id) : base(id)
        {
            Instance = this;
        }

        /// <summary>
        /// The net system keeps no timer of its own.
        /// </summary>
        public void UpdataPerSec(int Delta)
        {
        }
    }
}
