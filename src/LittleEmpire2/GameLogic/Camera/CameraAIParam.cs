/*
 * Integer ids for the camera AI kinds, plus an empty abstract base for the parameter objects
 * passed to CameraAI.Active.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public class CamAID
    {
        public const int CAM_NO = 0;
        public const int CAM_NORMAL = 1;
        public const int CAM_EMBATTLE = 2;
        public const int CAM_BATTLE_OB = 3;
        public const int CAM_ADVENTURE = 4;
        public const int CAM_FPS = 5;
        public const int CAM_ALLIANCE_ADVENTURE = 6;
        public const int CAM_CROSS_ARENA = 7;
    }

    public abstract class CameraAIParam
    {
        protected CameraAIParam() { }
    }
}
