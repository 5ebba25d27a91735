/*
 * Holds integer depth constants for the modal, common-start and main asset bar UI cameras.
 */
namespace LittleEmpire2.GameLogic.UI
{
    public class GUIDefine
    {
        //全局摄像机的深度
        public const int ModalCameraDepth = 50;

        //通用摄像机的起始深度
        public const int CommonCameraBeginDepth = 10;

        //主资源摄像机的深度
        public const int MainAssetBarCameraDepth = 100;
    }
}
