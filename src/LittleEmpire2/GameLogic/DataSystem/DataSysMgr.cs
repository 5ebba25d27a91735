using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// Holds every data system by its id (DataSysID). DataSysFact registers them; callers fetch one
    /// with GetDataSys and cast it to its class. An id that is not registered gives null.
    /// </summary>
    public class DataSysMgr
    {
        private Dictionary<int, DataSys> dataSystems = new Dictionary<int, DataSys>();

        public void Start()
        {
        }

        /// <summary>
        /// Runs each frame: the active systems count their timers down (an item's leftTime).
        /// </summary>
        public void Update()
        {
            foreach (DataSys ds in dataSystems.Values)
            {
                if (ds.IsActive)
                {
                    ds.Update();
                }
            }
        }

        public void Shutdown()
        {
            foreach (DataSys ds in dataSystems.Values)
            {
                if (ds.IsActive)
                {
                    ds.DeActive();
                }
                ds.Release();
            }
            dataSystems.Clear();
        }

        /// <summary>
        /// A second system under an id already held takes its place.
        /// </summary>
        public void Register(DataSys ds)
        {
            if (ds == null)
            {
                return;
            }
            UnRegister(ds.ID);
            dataSystems[ds.ID] = ds;
        }

        public void UnRegister(int id)
        {
            DataSys ds;
            if (dataSystems.TryGetValue(id, out ds))
            {
                if (ds.IsActive)
                {
                    ds.DeActive();
                }
                ds.Release();
                dataSystems.Remove(id);
            }
        }

        public void Active(int id)
        {
            DataSys ds;
            if (dataSystems.TryGetValue(id, out ds) && !ds.IsActive)
            {
                ds.Active();
            }
        }

        public DataSys GetDataSys(int id)
        {
            DataSys ds;
            dataSystems.TryGetValue(id, out ds);
            return ds;
        }

        public DataSysUser DataSysUser
        {
            get { return GetDataSys(DataSysID.DS_USER) as DataSysUser; }
        }
    }
}
