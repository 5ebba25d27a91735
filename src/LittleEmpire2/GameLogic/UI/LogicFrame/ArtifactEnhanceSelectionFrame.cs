/*
 * Manages a selection of artifact entries and returns it through ConfirmDelegate. The selection
 * and the blocked ids live on the EnhanceInputSelectionContainter component of Root.
 * SetSelectedIDs, ClearBlockIDs and AddBlockID edit them, so Root must exist when they are called.
 * On confirm, a selection containing an orange-or-better artifact first goes through a warning
 * dialog; otherwise the delegate runs and the frame closes at once.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DataModel = LittleEmpire2.GameLogic.DataSystem.Extension.PBViewHeroArtifactExtension;
using Text = UnityEngine.UI.Text;
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class ArtifactEnhanceSelectionFrame : GUIFrame
    {
        public ArtifactEnhanceSelectionFrame(int id) : base(id) { isModal = true; }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectionCloseBtn"), OnCloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectConfirm"), OnConfirmBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectionCloseBtn"), OnCloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceSelectConfirm"), OnConfirmBtn);
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("RefreshUI");
        }

        private void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }

        /// <summary>
        /// On confirmation it receives the container's own SelectedIDs list, not a copy. While it
        /// is null, the confirm button does nothing.
        /// </summary>
        public System.Action<List<EnhanceInputSelectionContainter.SelectedEntry>> ConfirmDelegate;
        private void OnConfirmBtn(GUIMsg msg)
        {   
            // The IsActive check stops a confirm message from acting while this frame is not open.
            if (ConfirmDelegate != null
                && App.Game.GUIFrameMgr.IsActive(ID))
            {
                EnhanceInputSelectionContainter container = Root.gameObject.GetComponent<EnhanceInputSelectionContainter>();
                DataSysUser dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                DataSysItem dataItem = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);

                // A single selected artifact of orange (gold) quality or higher is enough to require
                // the text_328 warning. An empty selection needs no warning.
                bool hasHighQuality = false;
                foreach (EnhanceInputSelectionContainter.SelectedEntry entry in container.SelectedIDs)
                {
                    // Each selected gid is looked up in the player's artifacts so that its
                    // configured quality can be compared.
                    view.PBViewHeroArtifact viewArtifact = dataUser.ViewUser.artifacts.Find(e => e.gid == entry.ArtifactGid);
                    if (viewArtifact.GetConfQuality() >= EQuality.Orange)
                    {
                        hasHighQuality = true;
                        break;
                    }
                }

                if (hasHighQuality == true)
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
                    CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_328");
                    CommonDialogFrame.Instance.NormalShow = true;
                    // The handler is added with +=. On a true answer it passes
                    // container.SelectedIDs as they stand at that moment and closes this frame; a
                    // false answer leaves the selection frame open.
                    CommonDialogFrame.Instance.OnDialogConfirm += (bool confirm) =>
                    {
                        if (confirm == true)
                        {
                            ConfirmDelegate(container.SelectedIDs);
                            App.Game.GUIFrameMgr.DeActive(ID);
                        }
                    };
                }
                else
                {
                    ConfirmDelegate(container.SelectedIDs);
                    App.Game.GUIFrameMgr.DeActive(ID);
                }
                
            }
        }

        public void SetSelectedIDs(List<EnhanceInputSelectionContainter.SelectedEntry> selectedIDs)
        {
            EnhanceInputSelectionContainter container = Root.gameObject.GetComponent<EnhanceInputSelectionContainter>();
            // Replaces the current selection with the given entries; the caller's list object
            // itself is not kept.
            container.SelectedIDs.Clear();
            container.SelectedIDs.AddRange(selectedIDs);
        }

        public void ClearBlockIDs()
        {
            EnhanceInputSelectionContainter container = Root.gameObject.GetComponent<EnhanceInputSelectionContainter>();
            // Empties the container's block list; AddBlockID below adds entries back one at a
            // time.
            container.BlockIDs.Clear();
        }

        public void AddBlockID(long id)
        {
            EnhanceInputSelectionContainter container = Root.gameObject.GetComponent<EnhanceInputSelectionContainter>();
            container.BlockIDs.Add(id);
        }
    }
}
