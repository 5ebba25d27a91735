/*
 * Feeds the user's artifact list to an InfiniteListPopulator on the same object, with filter and
 * sort settings copied from an XDataArtifactListController in Awake. Start subscribes to the user
 * data's ArtifactChange event and OnDestroy unsubscribes; both that event and OnEnable call
 * RefreshData. Update hands dataArray to the populator from index 0 once needsRefreshData is set,
 * then clears the flag.
 */
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using System.Collections;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Artifact
{
    public class ArtifactListController : UnityEngine.MonoBehaviour
    {
        public int ColumnCount = 1;

        public bool ShowAdvanced;
        public bool ShowBasic;
        public bool ShowIngot;
        public UnityEngine.GameObject ListItemObj;
        public int QualityLowBound;
        public int QualityHighBound;
        public EnhanceInputSelectionContainter selectionContainer;
        public bool HideEquipped;
        public SortModeEnum SortMode;
        List<view.PBViewHeroArtifact> artifacts;


        private bool needsRefreshData;
        private DataSysUser userData;
        /// <summary>
        /// Looked up in Awake; Update skips the table rebuild while it is missing.
        /// </summary>
        private InfiniteListPopulator listPopulator;
        private ArrayList dataArray;

        void Awake()
        {
            XDataArtifactListController xdata = GetComponent<XDataArtifactListController>();
            if (xdata != null)
            {
                this.enabled = xdata.enabled;
                this.ShowAdvanced = xdata.ShowAdvanced;
                this.ShowBasic = xdata.ShowBasic;
                this.ShowIngot = xdata.ShowIngot;
                this.ListItemObj = xdata.ListItemObj;
                this.QualityLowBound = xdata.QualityLowBound;
                this.QualityHighBound = xdata.QualityHighBound;
                if (xdata.selectionContainer != null)
                {
                    this.selectionContainer = xdata.selectionContainer.gameObject.GetComponent<EnhanceInputSelectionContainter>();
                    if (this.selectionContainer == null)
                        this.selectionContainer = xdata.selectionContainer.gameObject.AddComponent<EnhanceInputSelectionContainter>();
                }
                this.HideEquipped = xdata.HideEquipped;
                this.SortMode = xdata.SortMode;
				this.ColumnCount = xdata.ColumnCount;
            }
            //Old Class Init Awake Here
            
            listPopulator = GetComponent<InfiniteListPopulator>();

        }

        void OnEnable()
        {
            Logger.Log("ArtifactListContrtoller.OnEnable() invoked.");
            // OnEnable runs before Start, so this first refresh happens before userData is fetched
            // and subscribed.
            RefreshData();
        }

        void Start()
        {

            userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            userData.ArtifactChange += OnDataChange;

        }

        void OnDataChange(DataSysUser userData)
        {
            // Inactive lists skip the refresh; OnEnable refreshes them when they are shown again.
            if (gameObject.activeInHierarchy)
            {
                RefreshData();
            }
        }

        void OnDestroy()
        {
            // userData is still null if Start never ran, e.g. the object was destroyed before its
            // first frame.
            if (userData != null)
                userData.ArtifactChange -= OnDataChange;
        }



        void Update()
        {
            if (needsRefreshData)
            {
                if (listPopulator != null && dataArray != null)
                {
                    // A missing populator or missing data still clears the flag below, so the
                    // rebuild is not retried.
                    listPopulator.InitTableView(dataArray, 0);
                }

                needsRefreshData = false;
            }
        }

        public void RefreshData()
        {

        }
    }
}
