/*
 * Holds the tab object, tab names and tab sprites of a tab panel. Awake copies them, together with
 * the enabled flag, from an XDataTabPanel on the same object when one exists. ExecuteInEditMode
 * makes Awake run in the editor as well, so the fields are filled without entering play mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.Components
{
    [ExecuteInEditMode]
    public class TabPanel : MonoBehaviour
    {
        public Object TabObj;
        public List<string> TabNames;
        public List<UISprite> TabContents;

        void Awake()
        {
            XDataTabPanel uUXDataTabPanel = GetComponent<XDataTabPanel>();
            if (uUXDataTabPanel != null)
            {
                base.enabled = uUXDataTabPanel.enabled;
                this.TabObj = uUXDataTabPanel.TabObj;
                this.TabNames = uUXDataTabPanel.TabNames;
                this.TabContents = uUXDataTabPanel.TabContents;
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
