/*
 * Draws connector lines from one of three anchor sprites to a set of target objects. A caller
 * passes the targets to the public Connect, which hides the anchors, destroys the lines from the
 * previous call and queues the targets; the next LateUpdate builds the lines and clears the queue.
 * Each target gets an anchor chosen by its horizontal position, then one vertical segment, plus a
 * horizontal segment when the path bends. Every segment is a new UISprite kept in a list, so the
 * next Connect can remove it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.GameLogic.UI.Components
{
    public class FocusGem : MonoBehaviour
    {
        /// <summary>
        /// Width in pixels given to every line segment sprite.
        /// </summary>
        public const int thick = 10;

        public UISprite leftAnchor;
        public UISprite rightAnchor;
        public UISprite centerAnchor;

        public UIAtlas atlas;

        private GameObject[] items;
        private bool straight;

        /// <summary>
        /// Segment objects made by AddSprite; they belong to this component and are destroyed by
        /// the next public Connect call.
        /// </summary>
        private List<GameObject> lines = new List<GameObject>();

        public void Connect(GameObject[] items, bool straight = false)
        {

            leftAnchor.gameObject.SetActive(false);
            rightAnchor.gameObject.SetActive(false);
            centerAnchor.gameObject.SetActive(false);

            foreach (var go in lines)
            {
                Destroy(go);
            }

            lines.Clear();

            this.items = items;
            this.straight = straight;
        }

        void LateUpdate()
        {
            if (items != null)
            {
                foreach (var it in items)
                    Add(it, straight);
                // Clearing the queue means the lines are built only once per Connect call, not
                // every frame.
                items = null;
            }
        }

        void Add(GameObject item, bool straight)
        {
            UISprite connect0;
            // Straight requests always use the center anchor; otherwise targets at or left of the
            // left anchor use it, targets at or right of the right anchor use it, and the rest use
            // the center.
            if (straight)
            {
                connect0 = centerAnchor;
            }
            else if (item.transform.position.x <= leftAnchor.transform.position.x)
            {
                connect0 = leftAnchor;
            }
            else if (item.transform.position.x >= rightAnchor.transform.position.x)
            {
                connect0 = rightAnchor;
            }
            else
            {
                connect0 = centerAnchor;
            }

            Connect(connect0, item, straight);
        }

        void Connect(UISprite connect0, GameObject connect1, bool straight)
        {
            connect0.gameObject.SetActive(true);
            var p0 = connect1.transform.parent;
            // Both endpoints are expressed in the target parent's local space, where the segments
            // are also parented, so their coordinates can be mixed directly.
            Vector3 pc0 = p0.InverseTransformPoint(connect0.transform.position);
            Vector3 pc1 = connect1.transform.localPosition;
            float a = pc1.x;
            float b = pc0.y;
            float x1 = pc0.x;
            float c = pc1.y;

            float x = x1;

            if (!straight)
            {
                int height = (int)Math.Abs(a - x1);
                // Example: an anchor at x1 0, b 100 and a target at a 100, c 0 give a horizontal
                // segment 100 long, centred at 56, 100 and rotated 90 degrees so its height runs
                // sideways, then a vertical segment 100 tall at x 104.2, y 50. A gap of 40 or less
                // skips the bend and drops straight down from the anchor's x.
                if (height > 40)
                {
                    float d = a > x1 ? 6 : -6;
                    UISprite c0 = AddSprite();
                    c0.transform.parent = p0;
                    c0.transform.localPosition = new Vector3((x1 + a) * 0.5f + d, b, 0);
                    c0.transform.localRotation = Quaternion.Euler(0f, 0f, 90);
                    c0.transform.localScale = new Vector3(1, 1, 1);
                    c0.height = height;
                    c0.width = thick;

                    x = a + d * 0.7f;
                }
            }


            UISprite c1 = AddSprite();
            c1.transform.parent = p0;
            c1.transform.localPosition = new Vector3(x, (b + c) * 0.5f, 0);
            c1.transform.localScale = new Vector3(1, 1, 1);

            c1.height = (int)Math.Abs(c - b);
            c1.width = thick;
        }

        UISprite AddSprite()
        {
            var go = new GameObject();
            var sprite = go.AddComponent<UISprite>();
            sprite.atlas = atlas;
            sprite.spriteName = "line";
            sprite.color = new Color(140f / 255, 61f / 255, 0f);
            // Segments take the left anchor's depth whichever anchor they start from.
            sprite.depth = leftAnchor.depth;

            lines.Add(sprite.gameObject);

            return sprite;
        }

        void Awake()
        {

            XDataFocusGem c = GetComponent<XDataFocusGem>();
            if (null != c)
            {
                this.enabled = c.enabled;
                leftAnchor = c.leftAnchor;
                rightAnchor = c.rightAnchor;
                centerAnchor = c.centerAnchor;
                atlas = c.atlas;
            }
        }
    }
}
