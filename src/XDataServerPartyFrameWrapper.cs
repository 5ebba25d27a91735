/*
 * Holds day and task item objects with their grids, task toggles with an indicator array, two task
 * type name label arrays and two end-time labels, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataServerPartyFrameWrapper : MonoBehaviour
{
    public GameObject DayItem;
    public GameObject TaskItem;
    public UIGrid DayItemGrid;
    public UIGrid TaskItemGrid;

    public UIToggle[] ToggleTasks;
    public GameObject[] Indicators;

    public UILabel[] TaskTypeNames;
    public UILabel[] TaskTypeNamesBack;

    public UILabel ActivityEndTime;
    public UILabel RewardEndTime;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }


}
