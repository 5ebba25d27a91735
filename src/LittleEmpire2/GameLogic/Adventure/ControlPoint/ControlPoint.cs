/*
 * Draws a small cyan cube at this object's position in the editor's Scene view.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure.ControlPoint
{
    public class ControlPoint : MonoBehaviour
    {
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawCube(transform.position, new Vector3(0.05f, 0.05f, 0.05f));
        }
    }
}
