/*
 * Keeps one grid item per SoldierProduceInfo, creating, updating or removing them, and repositions
 * the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
public class RecruitmentListWapper : MonoBehaviour
{
    public GameObject Grid;

    public GameObject RecruitmentItemObj;

    /// <summary>
    /// Maps each production entry to its item object; AddRecruitmentItem and RecruitmentItemClear
    /// keep it in step with the grid's children.
    /// </summary>
    public Dictionary<SoldierProduceInfo, GameObject> Objs = new Dictionary<SoldierProduceInfo, GameObject>();

    // Use this for initialization
    void Start()
    {        
    }
    // Update is called once per frame
    void Update()
    {
    }
    void RecruitmentItemClear()
    {
        if (Objs.Count == 0)
          return;
        foreach (GameObject obj in Objs.Values)
        {
            Destroy(obj);
        }
        Objs.Clear();
    }

    /// <summary>
    /// An unknown entry always gets a new item, even with ProduceNum 0. A known entry with
    /// ProduceNum 0 is destroyed and removed; otherwise it is refreshed in place. RequireReceiver
    /// makes Unity log an error if the item has no InitRecruitmentItem method.
    /// </summary>
    void AddRecruitmentItem(SoldierProduceInfo Info)
    {
        GameObject obj;
        if (!Objs.ContainsKey(Info))
        {
            obj = Instantiate(RecruitmentItemObj);
			obj.SetActive(true);
            obj.transform.parent = Grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SendMessage("InitRecruitmentItem", Info, SendMessageOptions.RequireReceiver);
            Objs.Add(Info, obj);
        }
        else
        {
            obj = Objs[Info];
            if (Info.ProduceNum == 0)
            {
                Objs.Remove(Info);
                Destroy(obj);
            }
            else
                obj.SendMessage("InitRecruitmentItem", Info, SendMessageOptions.RequireReceiver);
        }

    }

    /// <summary>
    /// Asks the UIGrid to lay out on its next update and resets the parent scroll view to its
    /// start.
    /// </summary>
    void RepositionNow()
    {
        UIGrid grid = Grid.GetComponent<UIGrid>();
        grid.repositionNow = true;
        UIScrollView uisv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        uisv.ResetPosition();
    }
    void Awake()
    {
        XDataRecruitmentListWapper xData = gameObject.GetComponent<XDataRecruitmentListWapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Grid = xData.Grid;
            RecruitmentItemObj = xData.RecruitmentItemObj;
        }
    }
}
