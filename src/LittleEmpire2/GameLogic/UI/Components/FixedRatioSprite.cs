/*
 * Scales a sprite evenly in x and y so its height times its scale equals a reference sprite's
 * height, then tells an optional listener that the layout changed.
 */
using System.Collections;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.Components
{
    [RequireComponent(typeof(UISprite))]
    public class FixedRatioSprite : MonoBehaviour
    {
        public UISprite RefHeightSprite;
        public GameObject UpdateListener;

        void Start()
        {
            StartCoroutine(AdjustHeight());
        }

        IEnumerator AdjustHeight()
        {
            // A zero-second wait still moves the rest to a later frame, after other Start calls
            // have run.
            yield return new WaitForSeconds(0f);

            var sprite = GetComponent<UISprite>();
            if (RefHeightSprite != null && RefHeightSprite.height > 0)
            {
                // Example: a reference height of 120 and an own height of 80 give 1.5 for x and y;
                // z keeps its value.
                float heightRatio = RefHeightSprite.height / (float)sprite.height;
                Logger.Log("Adjust by Ref Height Sprite with ratio: " + heightRatio);
                Vector3 scale = transform.localScale;
                scale.x = heightRatio;
                scale.y = heightRatio;
                transform.localScale = scale;

                sprite.MarkAsChanged();

                // The listener is messaged only after a resize, and it needs no handler.
                if (UpdateListener != null)
                    UpdateListener.SendMessage("OnChildrenLayoutChange", SendMessageOptions.DontRequireReceiver);
            }
            else
                Logger.Log("RefHeightSprite: " + RefHeightSprite + ", height: " + (RefHeightSprite != null ? RefHeightSprite.height : 0));

        }
    }
}
