/*
 * Forwards press, scroll and drag events to a scroll view, except that an upward drag on an item
 * selects that item's character for battle. The flag set by that selection blocks further drags
 * until DragOver clears it. The item's identity comes from InitCustItemGID, for a non-hero by GID,
 * or from InitCustItemID, for a hero, whose GID is read from warrior data. Clicking also selects
 * the character, stops every alpha tween under the parent at full opacity and restarts only this
 * item's background tween.
 */
using UnityEngine;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// A small version of UIDragScrollView used mostly for buttons within UIDraggablePanels.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Customized Drag Panel Contents")]
public class UIDragPanelContentsCustomized : MonoBehaviour {
    private bool soldierSelected = false;
    public UIScrollView draggablePanel;

    [HideInInspector]
    [SerializeField]
    UIPanel panel;

    public GameObject Background;

    long ID;
    int GID;
	bool IsHero;

	/// <summary>
	/// Moves a serialized panel reference into draggablePanel, adding a UIScrollView to that panel
	/// if it has none. It then clears panel so this migration happens only once.
	/// </summary>
	void Awake ()
	{
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIScrollView>();
				if (draggablePanel == null) draggablePanel = panel.gameObject.AddComponent<UIScrollView>();
			}
			panel = null;
		}
	}

	void Start ()
	{
		// Auto-locate the scroll view
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (draggablePanel != null) draggablePanel.Press(pressed);
        }
    }

	void OnDrag (Vector2 delta)
    {
        if (soldierSelected)
            return;

        // Only exactly vertical upward motion selects. A delta of (0, 3) selects, while (1, 3) or
        // (0, -3) scrolls the panel instead.
        if (delta.x == 0f && delta.y > 0f)
        {
            // If a character is already selected then return
			if (!DataSysCharacter.CurrentActiveCharacterGID.HaveNoData())
				return;

			if (!BattleMainFrame.HaveThisWarrior(new SelectCharacterIDs(ID, GID)))
				return;

            // Once set, later OnDrag calls return at the top until DragOver resets it.
            soldierSelected = true;

            InputMgr.ForceUIPenerate = true;
			InputMgr.LastDragedNGUIObject = this.gameObject;
			// Heroes keep their ID; other items select with ID 0 and only the GID.
			if (IsHero) {
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(ID, GID);
			} else {
                DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(0, GID);
			}
        }
        else {
            // Relies on draggablePanel having been found in Awake or Start.
            draggablePanel.Drag();
		}
    }

    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (draggablePanel != null) draggablePanel.Scroll(delta);
        }
    }

    /// <summary>
    /// Clears both flags so the next upward drag can select again.
    /// </summary>
    void DragOver()
    {
        InputMgr.ForceUIPenerate = false;
        soldierSelected = false;
    }

	void InitCustItemGID(int gid)
	{
		IsHero = false;
		GID = gid;
	}

	void InitCustItemID(long id)
	{
		IsHero = true;
		ID = id;
        var ds = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		// The GID is read from the warrior data system's hero record for this ID.
		GID = ds.GetHero(ID).gid;
	}

    void OnClick()
    {
        if (IsHero) {
            DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(ID, GID);
        } else {
            DataSysCharacter.CurrentActiveCharacterGID = new SelectCharacterIDs(0, GID);
        }

        // Resets every active TweenAlpha in the parent's hierarchy, this item's included, to full
        // alpha and stops it. Only this item's background tween is then re-enabled.
        var alphaTweens = transform.parent.GetComponentsInChildren<TweenAlpha>();
        foreach (var tween in alphaTweens) {
            tween.alpha = 1f;
            tween.enabled = false;
        }

        Background.GetComponent<TweenAlpha>().enabled = true;
    }
}
