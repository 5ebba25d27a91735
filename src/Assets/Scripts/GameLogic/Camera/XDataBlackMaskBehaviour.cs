using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
    /// <summary>
    /// The prefab-side half of BlackMaskBehaviour: holds its fields, and binds BlackMaskBehaviour to the object.
    /// </summary>
    public class XDataBlackMaskBehaviour : MonoBehaviour
    {
        public UISprite sprite;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
