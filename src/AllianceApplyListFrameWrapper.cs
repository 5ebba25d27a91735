/*
 * Rebuilds a grid of alliance join applicants from the static AllianceApplyListFrame.applyList.
 * InitApplyList clears the existing rows with ClearApplyChildren, then calls AddApplyItem once per
 * user. Each row is a clone of the ApplyItem template and sets itself up from the user through
 * SendMessage.
 */
using System;
using System.Linq;
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using rpc;
using LittleEmpire2.GameLogic.Data;

public class AllianceApplyListFrameWrapper : MonoBehaviour {

    public GameObject Grid;
    public GameObject ApplyItem;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void InitApplyList() {
		ClearApplyChildren ();
        Logger.Log("AllianceApplyListFrame.applyList.Count" + AllianceApplyListFrame.applyList.Count);
        foreach (var user in AllianceApplyListFrame.applyList) {
            AddApplyItem(user);
        }
    }

    public void AddApplyItem(view.PBViewUserSimple user) {
        var applyItem = UnityEngine.Object.Instantiate(ApplyItem);
        applyItem.SetActive(true);
        applyItem.transform.parent = Grid.transform;
        applyItem.transform.localPosition = Vector3.zero;
        applyItem.transform.localScale = Vector3.one;
        Grid.GetComponent<UIGrid>().repositionNow = true;
        applyItem.SendMessage("InitAllianceApplyItem", user);
    }

 private	void ClearApplyChildren() {
        // This overload returns the Grid's own Transform and every active descendant, nested ones
        // included. Inactive children are not returned, so they stay in place.
        Transform[] children = Grid.GetComponentsInChildren<Transform>();
        foreach (var item in children) {
            if (item.gameObject == this.Grid || item.gameObject == this.ApplyItem)
                continue;
            // Destroy takes effect later in the frame, so deactivating first hides the row
            // immediately.
            item.gameObject.SetActive(false);
            GameObject.Destroy(item.gameObject);
        }

        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }


    void Awake()
    {
        XDataAllianceApplyListFrameWrapper dataController = this.GetComponent<XDataAllianceApplyListFrameWrapper>();
        if (dataController != null)
        {
            this.enabled = dataController.enabled;
            this.Grid = dataController.Grid;
            this.ApplyItem = dataController.ApplyItem;
        }
    }
}
