using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.Components
{
    /// <summary>
    /// The prefab-side half of TabPanel: holds its tab object, names and contents, and binds
    /// TabPanel to the object.
    /// </summary>
    public class XDataTabPanel : MonoBehaviour
    {
        public Object TabObj;
        public List<string> TabNames;
        public List<UISprite> TabContents;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
