using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The logic half of a window. GUIFrameMgr builds it under its GameFrameID and registers its
    /// message handlers; its view (the asset GuiAssetRegister names for the id, whose wrapper the
    /// frame calls by name through CallWapperFunction) is made anew each time the frame opens, so
    /// the wrapper's Awake and Start run on each opening, and destroyed at the end of the frame it
    /// closes in, so the closing code may still read it.
    /// </summary>
    public class GUIFrame
    {
        protected int id;
        protected GameObject root = null;
        // Modal frames take the input: the newbie guide and the back button look at the topmost one.
        public bool isModal = false;
        public bool needBlurScene = true;
        public bool haveShowAnimation = true;
        // Whether the main asset bar shows while this frame is the top one that cares.
        public ENeedResBarType needResBarType = ENeedResBarType.eIgnore;
        // Whether the logic scene stops while this frame is open; a frame that keeps it running says false.
        public bool pauseLogicSceneManager = true;
        // The id of the frame group this frame belongs to (the battle frames are 3xx).
        public int AttachID = 0;

        // Set by GUIShowAnim: the close animation has played, so the next DeActive closes at once.
        public bool IsCloseAniDone = false;
        public bool IgnoreShowAniOnce = false;

        private bool isActive = false;
        internal GUIFrameMgr FrameMgr;

        public GUIFrame(int id)
        {
            this.id = id;
        }

        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Null until the frame first opens, and again once its view is destroyed after closing.
        /// </summary>
        public GameObject Root
        {
            get { return root; }
        }

        public bool IsActive
        {
            get { return isActive; }
        }

        internal virtual void RegisterHandlers(GUIMsgMgr mgr)
        {
        }

        internal virtual void UnRegisterHandlers(GUIMsgMgr mgr)
        {
        }

        /// <summary>
        /// Shows the view, which GUIFrameMgr has made before calling this.
        /// </summary>
        public virtual void Active()
        {
            isActive = true;
            root.SetActive(true);
        }

        public virtual void DeActive()
        {
            isActive = false;
            if (root != null)
            {
                root.SetActive(false);
                Object.Destroy(root);
            }
        }

        /// <summary>
        /// Called every frame while the frame is active.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// Returns whether the back button was used up. A modal frame closes on it.
        /// </summary>
        public virtual bool OnAndroidBackButton()
        {
            if (isModal)
            {
                App.Game.GUIFrameMgr.DeActive(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calls the method named funName, with param when it takes one, on the view's wrapper.
        /// Does nothing while the view is not loaded.
        /// </summary>
        public virtual void CallWapperFunction(string funName, object param = null)
        {
            if (root == null)
            {
                return;
            }
            root.SendMessage(funName, param, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Plays the close animation when the view has one; returns false when there is none to
        /// wait for.
        /// </summary>
        internal bool PlayCloseAnimation()
        {
            if (!haveShowAnimation || IsCloseAniDone || root == null)
            {
                return false;
            }
            GUIShowAnim anim = root.GetComponentInChildren<GUIShowAnim>();
            if (anim == null || !anim.gameObject.activeInHierarchy)
            {
                return false;
            }
            anim.PlayCloseAni();
            return true;
        }

        /// <summary>
        /// Removes the handlers and the view; the frame is not used again.
        /// </summary>
        public virtual void Release()
        {
            if (FrameMgr != null)
            {
                UnRegisterHandlers(FrameMgr.GUIMsgMgr);
                FrameMgr = null;
            }
            isActive = false;
            if (root != null)
            {
                Object.Destroy(root);
                root = null;
            }
        }

        /// <summary>
        /// Makes the view, unless the frame is open: an instance of the asset registered for the
        /// frame's id, named by the engine ("GlyphInformationUI(Clone)"). Its wrapper binds itself
        /// when the prefab is made, and its labels get the current language. Without the prefab an
        /// empty view stands in, so the frame still works.
        /// </summary>
        internal void LoadView()
        {
            if (root != null && isActive)
            {
                return;
            }
            string viewName = App.Game.GUIFrameMgr.GUIFrameBuilder.GetGuiAsset(id);
            Object prefab = Resources.Load(viewName);
            if (prefab != null)
            {
                root = (GameObject)Object.Instantiate(prefab);
            }
            else
            {
                Logger.LogWarning("GUIFrame: no view " + viewName + " for frame " + id);
                root = new GameObject(viewName);
            }
            Object.DontDestroyOnLoad(root);
            GUIFrameBuilder.TransformLanguage(root);

            foreach (GUIShowAnim anim in root.GetComponentsInChildren<GUIShowAnim>(true))
            {
                anim.SetFrame(this);
            }
        }
    }
}
