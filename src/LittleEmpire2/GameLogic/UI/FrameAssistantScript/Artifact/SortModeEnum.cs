/*
 * Sort modes for the artifact list; Default is zero, so an unset field sorts by Default, and
 * Enhance follows as one.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using UnityEngine;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Data;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    public enum SortModeEnum
    {
        Default = 0,
        Enhance,
    }
}
