using UnityEngine;

/// <summary>
/// Holds an expand-terrain panel: level requirement and description objects, three group objects, a
/// battle button and five individually named monster item objects. Awake binds the GameObject by
/// class name.
/// </summary>
public class XDataExpandTerrainFrameWrapper : MonoBehaviour 
{
    public GameObject NeedLevel;
    public GameObject Desc;
    public GameObject Group1;
    public GameObject Group2;
    public GameObject Group3;
    public GameObject BattleBtn;
    /// <summary>
    /// The monster items are five separate fields rather than an array, so adding a sixth means
    /// adding a new field.
    /// </summary>
    public GameObject MonsterItem1;
    public GameObject MonsterItem2;
    public GameObject MonsterItem3;
    public GameObject MonsterItem4;
    public GameObject MonsterItem5;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
