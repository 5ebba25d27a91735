/*
 * Callback types for dialog buttons: the confirm handler gets the choice as a bool; the two
 * feature handlers take nothing.
 */
#region using
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Storage;
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
#endregion

namespace LittleEmpire2.BuildIn.UI
{
    public delegate void DialogEventHandler(bool confirm);
    public delegate void DialogFeature1EventHandler();
    public delegate void DialogFeature2EventHandler();
}
