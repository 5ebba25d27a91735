/*
 * Shows one abyss level config. ShowFrame stores it on the single Instance and activates the
 * frame. Active forwards it to the view as "SetConfig" when it is not null. The frame is modal,
 * blurs the scene and skips the show animation.
 */
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 深渊副本关卡界面
    /// </summary>
    public class AbyssLevelFrame : GUIFrame
    {
        public AbyssLevelFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
            haveShowAnimation = false;
        }
        public static AbyssLevelFrame Instance = null;

        /// <summary>
        /// The config persists after the frame closes, so a later activation without ShowFrame
        /// resends the same level.
        /// </summary>
        private AbyssInstanceLevelConfig config;

        public static void ShowFrame(AbyssInstanceLevelConfig config)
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
            if (config != null)
            {
                CallWapperFunction("SetConfig", config);
            }
        }
    }
}
