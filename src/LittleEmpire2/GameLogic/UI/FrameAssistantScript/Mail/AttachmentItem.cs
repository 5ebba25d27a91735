/*
 * Shows one mail attachment as an item cell and opens its tooltip when clicked. Awake, or
 * SetAttachmentData when CountLabel is still null, copies widget references from a companion
 * XDataAttachmentItem on the same GameObject. SetAttachmentData then stores the attachment, writes
 * its count, sets the icon and switches the type indicators. OnClick later reads that stored
 * attachment to choose the tooltip call.
 */
using System.Linq;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class AttachmentItem : MonoBehaviour
    {
        public UILabel IDLabel;
        public UILabel CountLabel;
        public ItemIcon Icon;
        public GameObject SoulIndicatorObj;
        public GameObject EquipFragmentIndicatorObj;
        public GameObject ArtifactIndicatorObj;
        public ItemBackground ItemBg;

        /// <summary>
        /// Last attachment passed to SetAttachmentData; OnClick reads its type, level and count, so
        /// it depends on SetAttachmentData having run first.
        /// </summary>
        private MailItem.AttachmentItemStruct data;

        /// <summary>
        /// Whether the assignment operation of copying fields has been invoked
        /// </summary>
        /// <remarks>
        /// In case of Awake() method is invoked after the SetAttachmentData method caused by AddComponent,
        /// the UI element initialized within the method SetAttachmentData will be assigned again by the previous
        /// invocation of method Awake
        /// </remarks>
        private bool hasAssignField;

        public void SetAttachmentData(MailItem.AttachmentItemStruct data)
        {
            this.data = data;
            // CountLabel serves as the sign that references were copied: when SetAttachmentData
            // runs before Awake, the copy happens here so the lines below have widgets to write
            // to.
            if (CountLabel == null)
            {
                CopyField();
            }
            CountLabel.text = data.Count.ToString();
            // The raw type is cast to GlobalType once, and that value drives the icon, frame,
            // background and every indicator below.
            GlobalType type = (GlobalType)data.Type;
            Icon.SetIconType(type, data.Level);
            if (SoulIndicatorObj != null) //英雄碎片标示
            {
                SoulIndicatorObj.SetActive(type.IsHeroSoul());
            }
            ItemFrame itemFrame = this.gameObject.EnsureComponent<ItemFrame>();
            if (itemFrame != null)
            {
                itemFrame.SetItemType(type);
            }
            if (ItemBg != null)
            {
                ItemBg.SetItemType(type);
            }
            if (ArtifactIndicatorObj != null) //神器碎片标示
            {
                // An artifact fragment turns on both this indicator and the equipment-fragment one
                // below, while a plain artifact turns on only this one.
                ArtifactIndicatorObj.SetActive(type.IsArtifact() || type.IsArtifactFragment());
            }
            if (EquipFragmentIndicatorObj != null) //装备碎片标示
            {
                EquipFragmentIndicatorObj.SetActive(type.IsEquipFragment() || type.IsArtifactFragment() || type.IsGemFragment());
            }
        }

        private void OnClick()
        {
            Logger.Log(string.Format("Reward item clicked, type: {0}, level: {1}, count: {2}", data.Type, data.Level, data.Count));
            // Heroes pass an extra star value: the warrior config gives sfId, whose soul config
            // gives bornStar, passed as the last tooltip argument.
            if (((GlobalType)data.Type).IsHero())//英雄特殊处理
            {
                var conf = App.Game.ConfigureMgr.GetWarriorConf(data.Type);
                var soulConf = App.Game.ConfigureMgr.GetSoulConf(conf.sfId);
                UIUtils.OnIconClickShowTips(data.Type, data.Level, false, 0, soulConf.bornStar);
            }
            else
            {
                UIUtils.OnIconClickShowTips(data.Type, data.Level);
            }
        }

        private void Awake()
        {
            CopyField();
        }

        private void CopyField()
        {
            if (this.hasAssignField)
            {
                return;
            }
            var data = GetComponent<XDataAttachmentItem>();
            if (data != null)
            {
                this.enabled = data.enabled;

                this.IDLabel = data.IDLabel;
                this.CountLabel = data.CountLabel;
                // Icon and ItemBg are resolved on the GameObjects the companion points at, adding
                // ItemIcon or ItemBackground there when missing, so both are non-null whenever the
                // companion's references are set.
                if (data.Icon != null)
                {
                    this.Icon = data.Icon.gameObject.GetComponent<ItemIcon>();
                    if (this.Icon == null)
                    {
                        this.Icon = data.Icon.gameObject.AddComponent<ItemIcon>();
                    }
                }
                this.SoulIndicatorObj = data.SoulIndicatorObj;
                this.EquipFragmentIndicatorObj = data.EquipFragmentIndicatorObj;
                this.ArtifactIndicatorObj = data.ArtifactIndicatorObj;
                if (data.ItemBg != null)
                {
                    this.ItemBg = data.ItemBg.gameObject.GetComponent<ItemBackground>();
                    if (this.ItemBg == null)
                    {
                        this.ItemBg = data.ItemBg.gameObject.AddComponent<ItemBackground>();
                    }
                }
            }

            this.hasAssignField = false;
        }
    }
}
