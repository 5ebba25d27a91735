/*
 * Scales Frm by a ScaleController driven by the press state. On each controller trigger, it asks
 * the recruitment frame to add this item's soldier. OnPress and Update both check the frame's free
 * space and show the same toast when it is full.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using Assets.Scripts.GameLogic.UI.Utils;


/// <summary>
/// Press-and-hold on a soldier grid item; each trigger from the ScaleController adds the soldier
/// while the recruitment frame (SoldierRecruitmentFrame) is open and has space.
/// </summary>
public class GridItemAnim : MonoBehaviour
{
    public GameObject Frm;

    private bool pressing = false;

    private readonly Vector3 OriginScale = new Vector3(1, 1, 1);

    private readonly ScaleController scaleController = new ScaleController(0.95f, 1.05f, 0.3f, 0.05f, 0.5f, 0.5f, 2f);    

    void Update()
    {
        if (scaleController.Update(Time.deltaTime, pressing))
        {            
            // With no space, or SoldierRecruitmentFrame closed, a trigger shows the toast once and
            // ends the press instead of repeating.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.SoldierRecruitmentFrame) &&
                      SoldierRecruitmentFrame.Instance.GetEmptySpace() > 0)
            {
                // The lock is read from Frm's SoldierItem here; a locked soldier lets the trigger
                // pass without sending a message.
                if (!Frm.GetComponent<SoldierItem>().Info.IsLock)
                {
                    SoldierItemMsg msg = new SoldierItemMsg("SoldierItemMsg");
                    msg.Info = Frm.GetComponent<SoldierItem>().Info;
                    App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
                }
            }
            else
            {
                if (pressing)
                {
                    ShowToast();
                    pressing = false;
                }
            }
        }
        // The scale is written every frame, whether or not a trigger fired.
        Frm.transform.localScale = OriginScale * scaleController.Scale;
    }

    private void OnPress(bool pressing)
    {
        // This check reads the SoldierItem on this object, while Update reads the one on Frm. A
        // locked item never starts a hold.
        if (gameObject.GetComponent<SoldierItem>() != null && gameObject.GetComponent<SoldierItem>().Info.IsLock)
        {
            this.pressing = false;
            return;
        }

        // With the frame open and full, a press-down shows the toast and leaves pressing false, so
        // no hold begins; a release just returns.
        if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.SoldierRecruitmentFrame)
                   && SoldierRecruitmentFrame.Instance.GetEmptySpace() <= 0)
        {
            if (pressing)
            {
                ShowToast();
                this.pressing = false;
            }
            return;
        }
        this.pressing = pressing;
    }

    private void ShowToast()
    {
        // Shows the localized text keyed text_185.
        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_185"), 0);
    }


    /// <summary>
    /// A drag resets the controller and cancels the hold.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        scaleController.Reset();
        this.pressing = false;
    }

    void Awake()
    {
        // When XDataGridItemAnim is present, its settings replace the serialized enabled state and
        // Frm.
        XDataGridItemAnim data = GetComponent<XDataGridItemAnim>();
        if (data != null)
        {
            enabled = data.enabled;
            Frm = data.Frm;
        }
    }
}
