/*
 * Shows the abyss chest window. ShowFrame records a config and a first-pass flag on the single
 * Instance, then activates the frame. Active pushes both values into the view and asks it to
 * refresh.
 */
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 深渊副本宝箱窗口
    /// </summary>
    public class AbyssChestFrame : GUIFrame
    {
        public AbyssChestFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }
        public static AbyssChestFrame Instance = null;

        private AbyssInstanceConfig config;

        private bool isFirstPass;

        public static void ShowFrame(bool isFirstPass, AbyssInstanceConfig config)
        {
            Instance.config = config;
            Instance.isFirstPass = isFirstPass;
            App.Game.GUIFrameMgr.Active(Instance.id);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();

            // Both values are set before "RefreshUI" runs. Unlike the chapter and level frames,
            // the config is forwarded here even when it is null.
            CallWapperFunction("SetIsFirstPass", isFirstPass);
            CallWapperFunction("SetConfig", config);
            CallWapperFunction("RefreshUI", null);
        }
    }
}
