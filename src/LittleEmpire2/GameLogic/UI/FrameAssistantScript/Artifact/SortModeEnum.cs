using AssemblyCSharp;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.Event;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Artifact.v0;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.Text;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Extension;
using UnityEngine;
using LittleEmpire2.Base.ResMgr;
using USpriteUtil;
using ArabicSupport;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using LittleEmpire2.GameLogic.Data;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    public enum SortModeEnum
    {
        /// <summary>
        /// Default is 0; Enhance is 1.
        /// </summary>
        Default = 0,
        Enhance,
    }
}
