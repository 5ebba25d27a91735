using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.GameEvent;

namespace LittleEmpire2.GameLogic.Controller
{
    /// <summary>
    /// Keeps the red-dot flags of the buildings' menu buttons. The data systems send a
    /// ShowBuildingIndicatorByTypeEvent (building type, button index, show); each one sets the flag of
    /// that button and raises Change, which the buildings listen to for their own indicator.
    /// </summary>
    public class IndicatorMgr
    {
        public event Action<IndicatorMgr> Change;

        // building type -> button index -> flag
        private Dictionary<int, Dictionary<int, bool>> buttonFlags = new Dictionary<int, Dictionary<int, bool>>();

        public void Init()
        {
            App.Game.EventMgr.RegisterHandler("ShowBuildingIndicatorByType", OnShowBuildingIndicatorByType);
        }

        public void Shutdown()
        {
            App.Game.EventMgr.UnRegisterHandler("ShowBuildingIndicatorByType", OnShowBuildingIndicatorByType);
            buttonFlags.Clear();
        }

        private void OnShowBuildingIndicatorByType(Event e)
        {
            ShowBuildingIndicatorByTypeEvent ev = (ShowBuildingIndicatorByTypeEvent)e;
            Dictionary<int, bool> flags;
            if (!buttonFlags.TryGetValue(ev.buildingGId, out flags))
            {
                flags = new Dictionary<int, bool>();
                buttonFlags.Add(ev.buildingGId, flags);
            }
            flags[ev.index] = ev.show;

            if (Change != null)
            {
                Change(this);
            }
        }

        /// <summary>
        /// A building shows its indicator while any of its buttons does.
        /// </summary>
        public bool GetBuildingFlag(GlobalType type)
        {
            Dictionary<int, bool> flags;
            if (buttonFlags.TryGetValue((int)type, out flags))
            {
                foreach (bool flag in flags.Values)
                {
                    if (flag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool GetBuildingButtonFlag(GlobalType type, int index)
        {
            Dictionary<int, bool> flags;
            bool flag;
            return buttonFlags.TryGetValue((int)type, out flags) && flags.TryGetValue(index, out flag) && flag;
        }
    }
}
