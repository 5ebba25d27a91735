/*
 * Holds one abyss chapter config and hands it to the view. The static ShowFrame stores the config
 * on Instance and activates the frame by its own id. Active then forwards the config to the view
 * as "SetConfig". The constructor sets Instance, so ShowFrame can only be called after a frame has
 * been built.
 */
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 深渊副本章节窗口
    /// </summary>
    public class AbyssChapterFrame : GUIFrame
    {
        public AbyssChapterFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }
        public static AbyssChapterFrame Instance = null;

        private AbyssInstanceConfig config;

        public static void ShowFrame(AbyssInstanceConfig config)
        {
            Instance.config = config;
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
            // A null config skips the call, and the view keeps whatever it last received.
            if (config != null)
            {
                CallWapperFunction("SetConfig", config);
            }
        }
    }
}
