using UnityEngine;

namespace Assets.Scripts.GameLogic.UI.Components
{
    /// <summary>
    /// The prefab-side half of FocusGem: holds its anchors and atlas, and binds FocusGem to the
    /// object.
    /// </summary>
    public class XDataFocusGem : MonoBehaviour
    {
        public UISprite leftAnchor;
        public UISprite rightAnchor;
        public UISprite centerAnchor;
        public UIAtlas atlas;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
