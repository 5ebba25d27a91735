/*
 * Builds a vertical column of buttons from a list of label/callback pairs and sizes the background
 * to fit them. Each button is a clone of the Button template. A click on the wrapper itself sends
 * a "CloseBtnList" GUI message.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections;
using UnityEngine;

public class CommonBtnListWrapper : MonoBehaviour {
    public UIWidget Background;
    public UIWidget Button;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Each entry of btns is an ArrayList holding the label string at index 0 and an
    /// EventDelegate.Callback at index 1; a null list changes nothing.
    /// </summary>
    private void InitButtons(ArrayList btns) {
        if (null == btns) {
            return;
        }

        int bgEdgeBlank = 15;
        int buttonInterval = 5;
        int buttonUIHeight = Button.height + buttonInterval;

        // With 3 buttons of height 40: step 45, bgHeight 3*45+30-5 = 160, first offset
        // (160-40)/2-15 = 45, so the buttons sit at y 45, 0 and -45, leaving a 15-unit margin
        // above and below.
        int bgHeight = btns.Count * buttonUIHeight + 2 * bgEdgeBlank - buttonInterval;
        int firstBtnOffsetY = (bgHeight - Button.height) / 2 - bgEdgeBlank;
        for (int i = 0; i < btns.Count; ++i) {
            ArrayList currentBtnAtt = (ArrayList)btns[i];

            GameObject go = Instantiate(Button.gameObject);
            if (null == go) {
                continue;
            }
            go.SetActive(true);
            go.transform.parent = this.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0f, firstBtnOffsetY - i * buttonUIHeight);

            var labelTest = go.GetComponentInChildren<UILabel>();
            if (null != labelTest) {
                labelTest.text = (string)currentBtnAtt[0];
            }

            UIButton btn = go.GetComponentInChildren<UIButton>();
            if (null != btn) {
                EventDelegate.Callback callback = (EventDelegate.Callback)currentBtnAtt[1];
                btn.onClick.Add(new EventDelegate(callback));
            }
        }

        // The height is set before the collider is added, so the collider's size uses the new
        // height.
        Background.height = bgHeight;
        BoxCollider bc = Background.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(Background.width, Background.height);
    }

    /// <summary>
    /// Reached by clicks on this object that no cloned button takes.
    /// </summary>
    void OnClick() {
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBtnList"));
    }

    void Awake() {
        XDataCommonBtnListWrapper data = GetComponent<XDataCommonBtnListWrapper>();
        if (data != null) {
            enabled = data.enabled;
            Background = data.Background;
            Button = data.Button;
        }
    }
}
