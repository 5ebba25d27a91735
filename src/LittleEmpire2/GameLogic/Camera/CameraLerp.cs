/*
 * Camera interpolation contracts, each mapping one progress value to a field of view, a position
 * or a rotation.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    public interface IFOVLerp
    {
        float GetFOV(float progress);
    }

    public interface IPositionLerp
    {
        Vector3 GetPosition(float progress);
    }

    public interface IRotationLerp
    {
        Quaternion GetRotation(float progress);
    }
}
