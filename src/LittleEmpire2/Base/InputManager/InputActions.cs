/*
 * Concrete input events, one class per gesture, each setting the inherited id in its constructor
 * so the base InputAction alone tells which gesture it is. One-point gestures take ids 1 to 6,
 * two-point gestures 10 to 13, and the debug-tool event 14, so the ids must stay distinct.
 */
using UnityEngine;
using ProtoBuf;

namespace LittleEmpire2.Base.InputManager
{
    /// <summary>
    /// Press uses id 5, placed between drag-exit (4) and cancel (6) rather than after click.
    /// </summary>
    class IA_OnePointPress : InputAction
    {
        public Vector2 pos;
        public IA_OnePointPress()
        {
            id = 5;
        }
    }
    class IA_OnePointClick : InputAction
    {
        public Vector2 pos;
        public IA_OnePointClick()
        {
            id = 1;
        }
    }
    class IA_OnePointDoubleClick : InputAction
    {
        public Vector2 pos;
        public IA_OnePointDoubleClick()
        {
            id = 2;
        }
    }
    /// <summary>
    /// A drag carries a delta position and a delta time alongside the current position.
    /// </summary>
    class IA_OnePointDrag : InputAction
    {
        public Vector2 pos;
        public Vector2 deltaPos;
        public float deltaTime;
        public IA_OnePointDrag()
        {
            id = 3;
        }
    }
    class IA_OnePointDragExit : InputAction
    {
        public Vector2 pos;
        public IA_OnePointDragExit()
        {
            id = 4;
        }
    }
    class IA_OnePointCancel : InputAction
    {
        public Vector2 pos;
        public IA_OnePointCancel()
        {
            id = 6;
        }
    }
    class IA_TwoPointClick : InputAction
    {
        public Vector2 pos0;
        public Vector2 pos1;
        public IA_TwoPointClick()
        {
            id = 10;
        }
    }
    class IA_TwoPointDoubleClick : InputAction
    {
        public Vector2 pos0;
        public Vector2 pos1;
        public IA_TwoPointDoubleClick()
        {
            id = 11;
        }
    }
    /// <summary>
    /// Two-point drag keeps a separate position, delta and time for each touch, suffixed 0 and 1.
    /// </summary>
    class IA_TwoPointDrag : InputAction
    {
        public Vector2 pos0;
        public Vector2 pos1;
        public Vector2 deltaPos0;
        public Vector2 deltaPos1;
        public float deltaTime0;
        public float deltaTime1;
        public IA_TwoPointDrag()
        {
            id = 12;
        }
    }
    class IA_TwoPointDragExit : InputAction
    {
        public Vector2 pos0;
        public Vector2 pos1;
        public IA_TwoPointDragExit()
        {
            id = 13;
        }
    }
    /// <summary>
    /// Has no payload; only the id identifies it.
    /// </summary>
    class IA_ShowDebugTool : InputAction
    {
        public IA_ShowDebugTool()
        {
            id = 14;
        }
    }
}
