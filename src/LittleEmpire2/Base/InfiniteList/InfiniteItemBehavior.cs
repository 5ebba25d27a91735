/*
 * Drives one recycled row of the infinite list. While its panel is set by the populator, it checks
 * every frame whether its background widget lies inside the panel's clip area. On a change it
 * reports to the populator, switches its collider, and when visible hands its data to the row's
 * own script through SendMessage. Clicks and presses are forwarded with the bound data index. A
 * null panel means the row is not bound, and every handler then returns at once.
 */
using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
    public class InfiniteItemBehavior : MonoBehaviour
    {
        /// <summary>
        /// Set by InfiniteListPopulator when it binds the row, and cleared by Reset.
        /// </summary>
        internal UIPanel panel;
        public UIWidget backgroundSprite;
        internal InfiniteListPopulator listPopulator;
        internal int itemDataIndex;
        internal bool isVisible;
        public string initiateCallback = "InitiateByData";
        private object data;

        public void Reset()
        {
            panel = null;
            isVisible = false;
            data = null;
        }

        void Start()
        {
            transform.localScale = new Vector3(1, 1, 1);
        }

        void Update()
        {
            if (panel == null)
            {
                return;
            }


            UpdateVisibility();
        }

        internal void UpdateVisibility()
        {
            if (panel == null)
            {
                return;
            }

            var newVisibility = VerifyVisibility();

            if (newVisibility != isVisible)
            {
                isVisible = newVisibility;
                // The populator is told first, so it can queue this index for recycling in its
                // next Update.
                listPopulator.ItemVisible(itemDataIndex, isVisible);
                GetComponent<BoxCollider>().enabled = isVisible;
                if (isVisible)
                {
                    SetData();
                }
            }
        }

        private void SetData()
        {
            if (data != null)
            {
                // RequireReceiver makes Unity log an error if no component on this object has a
                // method named by initiateCallback.
                gameObject.SendMessage(initiateCallback, data, SendMessageOptions.RequireReceiver);
                // Every UIWidget under the row is marked as changed 0.05 seconds after the new
                // data is applied.
                Invoke("UpdateWidgets", 0.05f);
            }
        }

        void UpdateWidgets()
        {
            NGUITools.ExecuteAll<UIWidget>(gameObject, "MarkAsChanged");
        }

        internal bool VerifyVisibility()
        {
            if (panel == null)
            {
                return false;
            }

            return panel.IsVisible(backgroundSprite);
        }

        internal void SetData(object data)
        {
            this.data = data;

            // Data is always stored, but only visible rows apply it now; hidden rows apply it when
            // UpdateVisibility next finds them visible.
            if (isVisible)
            {
                SetData();
            }
        }

        void OnClick()
        {
            if (panel == null)
            {
                return;
            }
            listPopulator.itemClicked(itemDataIndex);
        }

        void OnPress(bool isDown)
        {
            if (panel == null)
            {
                return;
            }

            listPopulator.itemIsPressed(itemDataIndex, isDown);
        }

        void Awake()
        {
            // When an XDataInfiniteItemBehavior is present on the same object, its enabled state,
            // background widget and callback name replace this component's own.
            XDataInfiniteItemBehavior compon = GetComponent<XDataInfiniteItemBehavior>();
            if (compon != null)
            {
                this.enabled = compon.enabled;
                this.backgroundSprite = compon.backgroundSprite;
                this.initiateCallback = compon.initiateCallback;
            }
        }
    }
}
