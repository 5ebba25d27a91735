/*
 * Handles skipping the city cutscene. A click on this object shows the skip button and disables
 * the collider, so later clicks reach the button instead. Pressing the button tells the active
 * BuildingState that the cutscene is over. Awake fills the public references from an
 * XDataCGCityHandler on the same object, if one exists.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;

public class CGCityHandler : MonoBehaviour {

    public GameObject SkipButton;
    public BoxCollider collider;
    public UILabel SkipLabel;

    void Start()
    {
        SkipLabel.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_52");
    }

    void OnClick()
    {
        SetShowSkip(true);
    }

    public void OnSkipButtonClick()
    {

        (LittleEmpire2.App.Game.GameStateMgr.ActiveState as BuildingState).OnCgOver();
    }

    public void SetShowSkip(bool flag)
    {
        // Without a SkipButton, the collider is left unchanged as well.
        if (SkipButton == null)
        {
            return;
        }
        SkipButton.SetActive(flag);
        collider.enabled = !flag;
    }

    void Awake() {
        XDataCGCityHandler xObj = GetComponent<XDataCGCityHandler>();
        if (xObj != null) {
            enabled = xObj.enabled;
            SkipButton = xObj.SkipButton;
            collider = xObj.collider;
            SkipLabel = xObj.SkipLabel;
        }
    }
}
