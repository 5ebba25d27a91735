/*
 * Turns a press-and-hold on the upgrade button into UpgradeEquip messages sent up the GUI
 * hierarchy. Meanwhile it scales Frm by the value ScaleController computes from the press state
 * and elapsed time.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using Assets.Scripts.GameLogic.UI.Utils;

public class EquipUpgradeButtonAnim : MonoBehaviour
{
    public GameObject Frm;
    private bool pressing = false;
    private readonly Vector3 OriginScale = new Vector3(1f, 1f, 1f);    
    private readonly ScaleController scaleController = new ScaleController(0.95f, 1.05f, 0.3f, 0.05f, 0.5f, 0.5f, 2f);  

    void Update()
    {
        // Uses Time.deltaTime. A true result counts as one trigger, and the scale is applied every
        // frame either way.
        if (scaleController.Update(Time.deltaTime, pressing))
        {
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "UpgradeEquip", null, SendMessageOptions.DontRequireReceiver));
        }
        Frm.transform.localScale = OriginScale * scaleController.Scale;
    }


    private void OnPress(bool pressing)
    {
        this.pressing = pressing;
    }


    private void OnDrag(Vector2 delta)
    {
        // Dragging resets the controller and ends the hold, so scrolling does not fire upgrades.
        scaleController.Reset();
        this.pressing = false;
    }

    void Awake()
    {
        XDataEquipUpgradeButtonAnim data = GetComponent<XDataEquipUpgradeButtonAnim>();
        if (data != null)
        {
            enabled = data.enabled;
            Frm = data.Frm;
        }
    }
}
