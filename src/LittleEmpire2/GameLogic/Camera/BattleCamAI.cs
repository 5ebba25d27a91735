/*
 * Declares a battle camera AI that only passes its id and camera to CameraAI.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Camera
{
    class BattleCamAI : CameraAI
    {
        public BattleCamAI(int id, GameCamera cam) : base(id, cam) { }
    }
}
