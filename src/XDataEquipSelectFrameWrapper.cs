/*
 * Holds equipment list controllers and a selected-count label, together with a selection limit
 * constant. Awake binds the GameObject by class name.
 */
using UnityEngine;

public class XDataEquipSelectFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// As a const, 6 is compiled into each reader.
    /// </summary>
    public const int MaxSelectionCount = 6;

    public XDataEquipListController[] equipListControllers;
    public UILabel SelectedCountLabel;
	
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
