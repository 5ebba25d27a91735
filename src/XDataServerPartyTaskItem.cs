/*
 * Holds a reward grid and template, text labels, a button and two mask objects, and binds the
 * GameObject to CodeUpdateManager in Awake.
 */
using System;
using UnityEngine;

public class XDataServerPartyTaskItem : MonoBehaviour
{
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public UILabel Desc;
    public UILabel Progress;
    public UILabel ButtonText;
    public GameObject ButtonObject;
	public UnityEngine.GameObject SelectedMask;
	public UnityEngine.GameObject FinishMask;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Writes the class name to Unity's log at error level each time this handler runs.
    /// </summary>
    public void ClickOnButton()
    {
        Debug.LogError("XDataServerPartyTaskItem");
    }
}
