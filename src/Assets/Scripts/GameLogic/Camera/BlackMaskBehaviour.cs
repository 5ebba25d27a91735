/*
 * Keeps a UISprite's alpha as a settable mask level. Awake may take the sprite and enabled flag
 * from an XDataBlackMaskBehaviour on the same object, Start records the starting alpha, and
 * ResetToDefaultAlpha restores it.
 */
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
    public class BlackMaskBehaviour : MonoBehaviour
    {
        public UISprite sprite;
        private float defaultAlpha;
        public float Alpha
        {
            get {
                return sprite.alpha;
            }

            set {
                sprite.alpha = value;
            }
        }

        // Use this for initialization
        void Start()
        {
            // Start runs after Awake, so this records the alpha of whichever sprite Awake left
            // assigned.
            defaultAlpha = Alpha;
        }

        public void ResetToDefaultAlpha()
        {
            Alpha = defaultAlpha;
        }

        void Awake()
        {
            var xdata = GetComponent<XDataBlackMaskBehaviour>();
            if (xdata != null)
            {
                enabled = xdata.enabled;
                sprite = xdata.sprite;
            }
        }
    }
}
