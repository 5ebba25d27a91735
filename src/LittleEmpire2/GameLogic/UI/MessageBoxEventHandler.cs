/*
 * A message box callback that takes no arguments and returns nothing, unlike the dialog handler,
 * which receives the choice.
 */
using UnityEngine;
using ChartboostSDK;
using NativeDialogModes;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Storage;

namespace LittleEmpire2.GameLogic.UI
{
    public delegate void MessageBoxEventHandler();
}
