/*
 * Parameter objects for different camera AIs. NormalCamAIParam carries the pose, clip planes and
 * size read by BattleObserveCamAI.Active, defaulting to near 0.3, far 10000, zero position and
 * identity rotation. AdventureChapterCameraParam fixes its three options at construction through
 * private setters, and the alliance and cross-arena params carry no data.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    class NormalCamAIParam : CameraAIParam
    {
        public float far = 10000;
        public float near = 0.3f;
        public float maxSize;
        public float middleSize;
        public float minSize;
        public Vector3 positon = Vector3.zero;
        public Quaternion rotation = Quaternion.identity;
        public float scaleSpeed = 0.04f;
        public float moveSpeed = 1.5f;
        public float moveAcceler = -0.01f;

        public float AutoMoveSpeed = 30;
        public bool movingIn = true;
    }

    class BattleCamAIParam : CameraAIParam
    {
        /// <summary>
        /// Fractions are written as n/100, so 33f / 100 gives 0.33.
        /// </summary>
        public float startPercentage = 33f / 100;
        public float preparePercentage = 66f / 100;
        public float angle45Percentage = 100f / 100;
        public float angle90Percentage;
    }

    class AdventureChapterCameraParam : CameraAIParam
    {
        public AdventureChapterCameraParam(
            bool playEnterAnimation = true,
            bool inChapter = false,
            int? initIslandIndex = null)
        {
            PlayEnterAnimation = playEnterAnimation;
            InChapter = inChapter;
            InitIslandIndex = initIslandIndex;
        }

        public bool PlayEnterAnimation { private set; get; }

        public bool InChapter { private set; get; }

        public int? InitIslandIndex { private set; get; }
    }

    class AdventurelAllianceCameraParam : CameraAIParam
    {
    }

    class CrossArenaCameraParam : CameraAIParam
    {
    }
}
