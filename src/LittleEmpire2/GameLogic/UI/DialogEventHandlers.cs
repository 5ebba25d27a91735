/*
 * Dialog callbacks; the same three names are also declared in LittleEmpire2.BuildIn.UI.
 */
namespace LittleEmpire2.GameLogic.UI
{
    public delegate void DialogEventHandler(bool confirm);
    public delegate void DialogFeature1EventHandler();
    public delegate void DialogFeature2EventHandler();
}
