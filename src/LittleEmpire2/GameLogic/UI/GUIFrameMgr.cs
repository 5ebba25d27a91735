using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Owns every frame by its GameFrameID: builds them (through GUIFrameFact), activates and
    /// closes them, keeps the order they were opened in, and stores the open set across a battle
    /// so it can be restored afterwards.
    /// </summary>
    public class GUIFrameMgr
    {
        private Dictionary<int, GUIFrame> frames = new Dictionary<int, GUIFrame>();
        // Active frames, the most recently opened last.
        private List<GUIFrame> activeFrames = new List<GUIFrame>();
        private GUIMsgMgr guiMsgMgr = new GUIMsgMgr();
        private GUIFrameBuilder builder;

        // Frame ids stored by PushStoreFrame, and the extra ones to open when they are restored.
        private List<int> storedFrames = new List<int>();
        public List<int> additionNeedPopFrames = new List<int>();
        private List<int> ignorePopFrames = new List<int>();

        private GameObject mainAssetBar = null;

        /// <summary>
        /// Raised when the back button is pressed and no active frame used it.
        /// </summary>
        public event Action UnprocessedBackButton;

        public GUIFrameMgr()
        {
            builder = new GUIFrameBuilder(this);
        }

        public GUIMsgMgr GUIMsgMgr
        {
            get { return guiMsgMgr; }
        }

        public GUIFrameBuilder GUIFrameBuilder
        {
            get { return builder; }
        }

        public void Start()
        {
        }

        /// <summary>
        /// Updates the active frames and passes the back button to the topmost one.
        /// </summary>
        public void Update()
        {
            foreach (GUIFrame frame in activeFrames.ToArray())
            {
                if (frame.IsActive)
                {
                    frame.Update();
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButton();
            }
        }

        public void Shutdown()
        {
            foreach (GUIFrame frame in new List<GUIFrame>(frames.Values))
            {
                frame.Release();
            }
            frames.Clear();
            activeFrames.Clear();
            storedFrames.Clear();
            additionNeedPopFrames.Clear();
            ignorePopFrames.Clear();
            guiMsgMgr.Clear();
            if (mainAssetBar != null)
            {
                UnityEngine.Object.Destroy(mainAssetBar);
                mainAssetBar = null;
            }
        }

        /// <summary>
        /// A frame built under an id already in use replaces the old one, which is released.
        /// </summary>
        public void Register(GUIFrame frame)
        {
            GUIFrame old;
            if (frames.TryGetValue(frame.ID, out old))
            {
                UnRegister(old.ID);
                old.Release();
            }
            frames.Add(frame.ID, frame);
            frame.FrameMgr = this;
            frame.RegisterHandlers(guiMsgMgr);
        }

        /// <summary>
        /// The id no longer finds the frame; the frame's handlers stay until its Release.
        /// </summary>
        public void UnRegister(int id)
        {
            GUIFrame frame;
            if (frames.TryGetValue(id, out frame))
            {
                activeFrames.Remove(frame);
                frames.Remove(id);
            }
        }

        public GUIFrame GetFrame(int id)
        {
            GUIFrame frame;
            frames.TryGetValue(id, out frame);
            return frame;
        }

        /// <summary>
        /// Opens the frame on top of the others and returns it. Opening an open frame brings it to
        /// the top and runs its Active again, which refreshes it. The view is made before the
        /// frame's Active, which may talk to its wrapper before base.Active().
        /// </summary>
        public GUIFrame Active(int id)
        {
            GUIFrame frame = GetFrame(id);
            if (frame == null)
            {
                Logger.LogError("GUIFrameMgr.Active: no frame " + id);
                return null;
            }
            activeFrames.Remove(frame);
            activeFrames.Add(frame);
            frame.IsCloseAniDone = false;
            frame.LoadView();
            frame.Active();
            RefreshAssetBar();
            return frame;
        }

        /// <summary>
        /// Closes the frame. With playAnimation the frame's close animation plays first, and it
        /// closes the frame when it ends. The frame leaves the open ones before its DeActive runs,
        /// so a DeActive that closes the frame again finds it closed.
        /// </summary>
        public void DeActive(int id, bool playAnimation = true)
        {
            GUIFrame frame = GetFrame(id);
            if (frame == null || !frame.IsActive || !activeFrames.Contains(frame))
            {
                return;
            }
            if (playAnimation && frame.PlayCloseAnimation())
            {
                return;
            }
            activeFrames.Remove(frame);
            frame.DeActive();
            frame.IsCloseAniDone = false;
            RefreshAssetBar();
        }

        public bool IsActive(int id)
        {
            GUIFrame frame = GetFrame(id);
            return frame != null && frame.IsActive;
        }

        public void CloseAllActiveFrm()
        {
            for (int i = activeFrames.Count - 1; i >= 0; i--)
            {
                if (i < activeFrames.Count)
                {
                    DeActive(activeFrames[i].ID, false);
                }
            }
        }

        /// <summary>
        /// Closes every open frame except the ones the newbie guide shows itself.
        /// </summary>
        public void CloseNonNiewbieFrames()
        {
            for (int i = activeFrames.Count - 1; i >= 0; i--)
            {
                if (i >= activeFrames.Count)
                {
                    continue;
                }
                int id = activeFrames[i].ID;
                if (id == (int)GameFrameID.ScenarioFrame || id == (int)GameFrameID.LevelLoadScreen ||
                    !activeFrames[i].isModal)
                {
                    continue;
                }
                DeActive(id, false);
            }
        }

        /// <summary>
        /// The most recently opened active modal frame, or null.
        /// </summary>
        public GUIFrame GetTopMostModelFrame()
        {
            for (int i = activeFrames.Count - 1; i >= 0; i--)
            {
                if (activeFrames[i].isModal && activeFrames[i].IsActive)
                {
                    return activeFrames[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The frame a newbie guide step points into; its Root is null until it was first opened.
        /// </summary>
        public GUIFrame GetNewbieTargetFrame(int id)
        {
            return GetFrame(id);
        }

        /// <summary>
        /// Remembers the open frames, beside those an earlier push remembered, to be opened again by
        /// PopStoreFrame.
        /// </summary>
        public void PushStoreFrame()
        {
            foreach (GUIFrame frame in activeFrames)
            {
                if (!storedFrames.Contains(frame.ID))
                {
                    storedFrames.Add(frame.ID);
                }
            }
        }

        public void PushOneAdditionFrameToRestoreStack(int id)
        {
            additionNeedPopFrames.Add(id);
        }

        /// <summary>
        /// The frame is left closed by the next PopStoreFrame.
        /// </summary>
        public void SetOneIgnorePopFrameId(int id)
        {
            ignorePopFrames.Add(id);
        }

        /// <summary>
        /// Opens the stored frames in their old order, then the additional ones, and forgets them.
        /// </summary>
        public void PopStoreFrame()
        {
            List<int> toOpen = new List<int>(storedFrames);
            toOpen.AddRange(additionNeedPopFrames);
            List<int> ignored = new List<int>(ignorePopFrames);
            ClearFrameNeedRestoreStack();
            foreach (int id in toOpen)
            {
                if (!ignored.Contains(id) && !IsActive(id))
                {
                    Active(id);
                }
            }
        }

        public void ClearFrameNeedRestoreStack()
        {
            storedFrames.Clear();
            additionNeedPopFrames.Clear();
            ignorePopFrames.Clear();
        }

        /// <summary>
        /// Makes the main asset bar view; frames show or hide it through needResBarType.
        /// </summary>
        public void InitAssetBarUI()
        {
            if (mainAssetBar != null)
            {
                return;
            }
            UnityEngine.Object prefab = Resources.Load("MainAssetBar");
            mainAssetBar = prefab != null ? (GameObject)UnityEngine.Object.Instantiate(prefab) : new GameObject("MainAssetBar");
            UnityEngine.Object.DontDestroyOnLoad(mainAssetBar);
            RefreshAssetBar();
        }

        public void SetMainAssetBarActive(bool active)
        {
            if (mainAssetBar != null)
            {
                mainAssetBar.SetActive(active);
            }
        }

        /// <summary>
        /// The topmost active frame that does not ignore the bar decides whether it shows.
        /// </summary>
        void RefreshAssetBar()
        {
            for (int i = activeFrames.Count - 1; i >= 0; i--)
            {
                ENeedResBarType type = activeFrames[i].needResBarType;
                if (type != ENeedResBarType.eIgnore)
                {
                    SetMainAssetBarActive(type == ENeedResBarType.eNeed);
                    return;
                }
            }
        }

        void OnBackButton()
        {
            for (int i = activeFrames.Count - 1; i >= 0; i--)
            {
                GUIFrame frame = activeFrames[i];
                if (frame.IsActive && frame.OnAndroidBackButton())
                {
                    return;
                }
                if (frame.isModal)
                {
                    // A modal frame keeps the back button from the frames beneath it.
                    return;
                }
            }
            if (UnprocessedBackButton != null)
            {
                UnprocessedBackButton();
            }
        }
    }

    /// <summary>
    /// Makes a frame of a given class under an id and hands it to the manager, and knows the view
    /// asset of each id (GuiAssetRegister fills that table).
    /// </summary>
    public class GUIFrameBuilder
    {
        private GUIFrameMgr mgr;
        private Dictionary<int, string> guiAssets = new Dictionary<int, string>();

        public GUIFrameBuilder(GUIFrameMgr mgr)
        {
            this.mgr = mgr;
        }

        public T BuildGuiFrame<T>(int id) where T : GUIFrame
        {
            T frame = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { id }, null);
            mgr.Register(frame);
            return frame;
        }

        /// <summary>
        /// Puts the current language's text into the labels of a view: a child named
        /// "prefix#textKey" (e.g. "i#text_304") shows the text of textKey.
        /// </summary>
        public static void TransformLanguage(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
            {
                int mark = child.name.IndexOf('#');
                if (mark < 0 || mark == child.name.Length - 1)
                {
                    continue;
                }
                UILabel label = child.GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = MultilanguageMgr.GetMutiText(child.name.Substring(mark + 1));
                }
            }
        }

        public void RegisterGuiAsset(int id, string assetName)
        {
            guiAssets[id] = assetName;
        }

        /// <summary>
        /// The asset registered for the id; an id with none falls back to its GameFrameID name.
        /// </summary>
        public string GetGuiAsset(int id)
        {
            string assetName;
            if (guiAssets.TryGetValue(id, out assetName))
            {
                return assetName;
            }
            return Enum.IsDefined(typeof(GameFrameID), id) ? ((GameFrameID)id).ToString() : "GUIFrame" + id;
        }
    }
}
