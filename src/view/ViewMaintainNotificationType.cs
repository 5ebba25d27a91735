/*
 * Six maintenance notification kinds numbered 0 to 5; VMNT_CloseCurrent, at 0, is the default
 * value.
 */
namespace view
{
    public enum ViewMaintainNotificationType
    {
        VMNT_CloseCurrent = 0,
        VMNT_ReturnLogin = 1,
        VMNT_QuitApp = 2,
        VMNT_OpenLink = 3,
        VMNT_OpenLinkReturnLogin = 4,
        VMNT_OpenLinkQuitApp = 5
    }
}
