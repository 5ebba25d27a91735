using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.Components
{
    /// <summary>
    /// The prefab-side half of ItemScrollView: holds its grid, item sprite and count label, and
    /// binds ItemScrollView to the object.
    /// </summary>
    public class XDataItemScrollView : MonoBehaviour
    {
        public UIGrid Grid;
        public UISprite ItemSprite;
        public UILabel countLabel;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
