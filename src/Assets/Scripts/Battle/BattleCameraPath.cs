using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;

namespace Assets.Scripts.Battle
{
    /// <summary>
    /// Moves the battle camera through a list of places, each with the ground point it looks at,
    /// duration seconds per leg, and tells the battle state when it has arrived. MoveTo goes to one
    /// place looking at the ground in front of it.
    /// </summary>
    class BattleCameraPath : MonoBehaviour
    {
        Vector3[] positions;
        Vector3[] lookAts;
        float duration;
        float time;
        int leg;
        Battle3DState.EBattleCameraMoveType moveType;

        /// <summary>
        /// Goes to position, looking at the ground at (position.x, lookAtZ); without tween it
        /// jumps there at once.
        /// </summary>
        public void MoveTo(Vector3 position, float lookAtZ, float duration, Battle3DState.EBattleCameraMoveType type, bool useTween)
        {
            Vector3 target = new Vector3(position.x, 0, lookAtZ);
            Vector3[] from = useTween ? new Vector3[] { transform.position, position } : new Vector3[] { position };
            Vector3[] to = useTween ? new Vector3[] { GroundPoint(), target } : new Vector3[] { target };
            MoveToByPath(from, to, duration, type);
        }

        public void MoveToByPath(Vector3[] from, Vector3[] to, float duration, Battle3DState.EBattleCameraMoveType type)
        {
            positions = from;
            lookAts = to;
            this.duration = duration;
            moveType = type;
            leg = 0;
            time = 0;
            Place(positions[0], lookAts[0]);
            enabled = true;
            if (positions.Length == 1)
            {
                Arrive();
            }
        }

        /// <summary>
        /// Where the camera's view meets the ground now; straight below it when it looks up.
        /// </summary>
        Vector3 GroundPoint()
        {
            Vector3 forward = transform.forward;
            Vector3 position = transform.position;
            return forward.y < 0 ? position + forward * (-position.y / forward.y) : new Vector3(position.x, 0, position.z);
        }

        void Place(Vector3 position, Vector3 target)
        {
            transform.position = position;
            transform.LookAt(target);
        }

        void Update()
        {
            if (positions == null)
            {
                return;
            }
            time += Time.deltaTime;
            float rate = duration > 0 ? Mathf.Min(1, time / duration) : 1;
            Place(Vector3.Lerp(positions[leg], positions[leg + 1], rate), Vector3.Lerp(lookAts[leg], lookAts[leg + 1], rate));
            if (rate < 1)
            {
                return;
            }
            time = 0;
            leg++;
            if (leg + 1 >= positions.Length)
            {
                Arrive();
            }
        }

        void Arrive()
        {
            positions = null;
            enabled = false;
            Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
            if (state != null)
            {
                state.CameraMoveComplete(moveType);
            }
        }
    }
}
