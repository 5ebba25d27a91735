using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.Base.InputManager
{
    /// <summary>
    /// Turns the touches, or the mouse where there are none, into input actions each frame and
    /// hands them to the listeners of ActionMgr. A gesture that starts on an NGUI widget stays
    /// with the UI unless ForceUIPenerate lets it through to the scene.
    /// </summary>
    public class InputMgr
    {
        // Moving less than this many pixels from the press point is still a click.
        private const float DragThreshold = 10f;
        private const float DoubleClickInterval = 0.3f;

        /// <summary>
        /// When set, input over the UI reaches the scene's listeners too.
        /// </summary>
        public static bool ForceUIPenerate;

        /// <summary>
        /// The UI object that a drag last moved; set by the dragged widgets.
        /// </summary>
        public static GameObject LastDragedNGUIObject;

        private InputActionMgr actionMgr = new InputActionMgr();

        private int lastCount;
        private bool onUI;
        private bool dragging;
        private Vector2 pressPos;
        private Vector2 lastPos0;
        private Vector2 lastPos1;
        private float lastClickTime = -1f;
        private Vector2 lastClickPos;
        // After two fingers, the gesture ends only when every finger is up.
        private bool waitAllUp;

        public InputActionMgr ActionMgr
        {
            get { return actionMgr; }
        }

        public void Start()
        {
            lastCount = 0;
            dragging = false;
            waitAllUp = false;
        }

        public void Shutdown()
        {
            actionMgr.Clear();
        }

        public void Update()
        {
            int count;
            Vector2 pos0 = Vector2.zero;
            Vector2 pos1 = Vector2.zero;
            if (Input.touchCount > 0)
            {
                count = Input.touchCount;
                pos0 = Input.GetTouch(0).position;
                if (count > 1)
                {
                    pos1 = Input.GetTouch(1).position;
                }
            }
            else
            {
                count = Input.GetMouseButton(0) ? 1 : 0;
                pos0 = Input.mousePosition;
            }

            if (lastCount == 0 && count > 0)
            {
                onUI = UICamera.hoveredObject != null;
            }

            if (count >= 2)
            {
                UpdateTwoPoints(pos0, pos1);
            }
            else if (lastCount >= 2)
            {
                if (dragging)
                {
                    Dispatch(new IA_TwoPointDragExit { pos0 = lastPos0, pos1 = lastPos1 });
                }
                else
                {
                    Dispatch(new IA_TwoPointClick { pos0 = lastPos0, pos1 = lastPos1 });
                }
                dragging = false;
                waitAllUp = count > 0;
            }
            else if (!waitAllUp)
            {
                UpdateOnePoint(count, pos0);
            }

            if (count == 0)
            {
                waitAllUp = false;
            }
            lastCount = count;
        }

        private void UpdateOnePoint(int count, Vector2 pos)
        {
            if (count == 1 && lastCount == 0)
            {
                dragging = false;
                pressPos = lastPos0 = pos;
                Dispatch(new IA_OnePointPress { pos = pos });
            }
            else if (count == 1)
            {
                if (!dragging && Vector2.Distance(pos, pressPos) > DragThreshold)
                {
                    dragging = true;
                }
                if (dragging && pos != lastPos0)
                {
                    Dispatch(new IA_OnePointDrag { pos = pos, deltaPos = pos - lastPos0, deltaTime = Time.deltaTime });
                }
                lastPos0 = pos;
            }
            else if (lastCount == 1)
            {
                if (dragging)
                {
                    Dispatch(new IA_OnePointDragExit { pos = lastPos0 });
                }
                else
                {
                    Dispatch(new IA_OnePointClick { pos = lastPos0 });
                    if (Time.time - lastClickTime < DoubleClickInterval && Vector2.Distance(lastPos0, lastClickPos) <= DragThreshold)
                    {
                        Dispatch(new IA_OnePointDoubleClick { pos = lastPos0 });
                        lastClickTime = -1f;
                    }
                    else
                    {
                        lastClickTime = Time.time;
                        lastClickPos = lastPos0;
                    }
                }
                dragging = false;
            }
        }

        private void UpdateTwoPoints(Vector2 pos0, Vector2 pos1)
        {
            if (lastCount < 2)
            {
                // The second finger ends what the first one was doing: a drag ends, a press is
                // given up.
                if (lastCount == 1 && dragging)
                {
                    Dispatch(new IA_OnePointDragExit { pos = lastPos0 });
                }
                else if (lastCount == 1)
                {
                    Dispatch(new IA_OnePointCancel { pos = lastPos0 });
                }
                dragging = false;
            }
            else if (pos0 != lastPos0 || pos1 != lastPos1)
            {
                dragging = true;
                Dispatch(new IA_TwoPointDrag
                {
                    pos0 = pos0,
                    pos1 = pos1,
                    deltaPos0 = pos0 - lastPos0,
                    deltaPos1 = pos1 - lastPos1,
                    deltaTime0 = Time.deltaTime,
                    deltaTime1 = Time.deltaTime,
                });
            }
            lastPos0 = pos0;
            lastPos1 = pos1;
        }

        private void Dispatch(InputAction action)
        {
            if (onUI && !ForceUIPenerate)
            {
                return;
            }
            actionMgr.Dispatch(action);
        }
    }

    /// <summary>
    /// The listeners of input actions. An action goes to the active listeners in the order of
    /// their prior, lowest first, until one marks it used.
    /// </summary>
    public class InputActionMgr
    {
        private List<InputActionListener> listeners = new List<InputActionListener>();

        public void RegisterListener(InputActionListener listener)
        {
            if (listener == null || listeners.Contains(listener))
            {
                return;
            }
            // After the last one of the same prior, so equal priors keep their order.
            int index = listeners.FindLastIndex(l => l.prior <= listener.prior);
            listeners.Insert(index + 1, listener);
        }

        public void UnRegisterListener(InputActionListener listener)
        {
            listeners.Remove(listener);
        }

        public void Clear()
        {
            listeners.Clear();
        }

        public void Dispatch(InputAction action)
        {
            // A callback may register or unregister listeners.
            foreach (InputActionListener listener in listeners.ToArray())
            {
                if (!listener.active || listener.callBack == null)
                {
                    continue;
                }
                listener.callBack(action);
                if (action.used)
                {
                    break;
                }
            }
        }
    }
}
