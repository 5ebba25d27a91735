/*
 * Displays one equipment slot. SetData stores the equip and then either draws its icon,
 * background, frame, decoration and name, or shows the empty indicator when the equip is null.
 * Start re-applies whatever is stored, so a slot that was never given data starts out empty. Awake
 * takes the view references from the XData component and adds ItemIcon, ItemBackground or
 * ItemFrame to the referenced objects that lack them.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.Utils;

public class EquipDecomposeItem : MonoBehaviour
{
    public ItemIcon EquipIcon;
    public ItemBackground EquipBg;
    public ItemFrame EquipFrame;
    public UISprite EquipDecoSprite;
    public UILabel EquipNameLabel;
    public GameObject EmptyIndicatorObj;
    view.PBViewEquip equip;

    public view.PBViewEquip Equip { get
        { 
            return equip;
        }
    }

    void Start()
    {
      
        SetData(equip);
    }

    public void SetData(view.PBViewEquip equip)
    {
        this.equip = equip;
        if(equip != null)
        {
            EmptyIndicatorObj.SetActive(false);
            EquipIcon.gameObject.SetActive(true);
            config.PBEquipConf eqiupConfig = App.Game.ConfigureMgr.GetEquipConf(equip.gid);
            // The equip gid is cast straight to GlobalType, which then drives the icon,
            // background, frame and name.
            GlobalType itemType = (GlobalType)equip.gid;
            EquipIcon.SetIconType(itemType, 0);
            EquipBg.SetItemType(itemType, false);
            EquipFrame.SetItemType(itemType, false);
            // The decoration depends on the equip config's quality and distinctionLevel, so
            // GetEquipConf must return a config for this gid.
            EquipDecoSprite.spriteName = UIUtils.GetFrameDecorationForEquip(eqiupConfig.quality, eqiupConfig.distinctionLevel);
            EquipNameLabel.text = itemType.GetName(0);
        }
        else
        {
            EmptyIndicatorObj.SetActive(true);
            // Only the icon is hidden; the background, frame, decoration and name keep whatever
            // they showed before.
            EquipIcon.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        XDataEquipDecomposeItem instance = GetComponent<XDataEquipDecomposeItem>();
        if(instance != null)
        {
            enabled = instance.enabled;
            if(instance.EquipIcon != null)
            {
                EquipIcon = instance.EquipIcon.gameObject.GetComponent<ItemIcon>();
                if(EquipIcon == null)
                    EquipIcon = instance.EquipIcon.gameObject.AddComponent<ItemIcon>();
            }
            if(instance.EquipBg != null)
            {
                EquipBg = instance.EquipBg.gameObject.GetComponent<ItemBackground>();
                if(EquipBg == null)
                    EquipBg = instance.EquipBg.gameObject.AddComponent<ItemBackground>();
            }
            if(instance.EquipFrame != null)
            {
                EquipFrame = instance.EquipFrame.gameObject.GetComponent<ItemFrame>();
                if(EquipFrame == null)
                    EquipFrame = instance.EquipFrame.gameObject.AddComponent<ItemFrame>();
            }
            EquipDecoSprite = instance.EquipDecoSprite;
            EquipNameLabel = instance.EquipNameLabel;
            EmptyIndicatorObj = instance.EmptyIndicatorObj;
        }
    }
}
