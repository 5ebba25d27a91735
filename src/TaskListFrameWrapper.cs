/*
 * Keeps a scrollable list of task rows under Grid, one instantiated copy of TaskItemObj per
 * TaskInfo. The rows are tracked in Objs, so TaskListClear can destroy them all. AddTaskItem
 * parents each row under Grid, passes it the TaskInfo by SendMessage, asks the UIGrid to
 * reposition and resets the scroll view. SetTitle picks the header from TaskListFrame's category.
 * Awake copies references from a sibling XDataTaskListFrameWrapper when one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
public class TaskListFrameWrapper : MonoBehaviour {
    
    public GameObject Grid;
    public GameObject TaskItemObj;
    //详细
    public GameObject Desc;
    public GameObject Target;
    public GameObject Link;
    public UILabel Title;
    public Dictionary<TaskInfo, GameObject> Objs =new Dictionary<TaskInfo, GameObject>();
    void Start() {
    }
    void Update() {
    }
    //设置标题
    void SetTitle(){
        if(TaskListFrame.Instance.Category == 1){
            Title.text = MultilanguageMgr.GetMutiText("text_10"); 
        }else if(TaskListFrame.Instance.Category == 2){
            Title.text = MultilanguageMgr.GetMutiText("text_511");
        }
    }
    
    void TaskListClear() {
        if(Objs.Count == 0){
            return;
        }
        foreach(GameObject Obj in Objs.Values){
            GameObject.Destroy(Obj);
        } 
        Objs.Clear();
    }
    void AddTaskItem(TaskInfo Info) {
       
        //创建预制体
        GameObject item = Instantiate(TaskItemObj);
        item.SetActive(true);
        item.transform.parent = Grid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        // Needs a component on the row with an InitTaskItemID method that takes a TaskInfo; with
        // no receiver, Unity logs an error.
        item.SendMessage("InitTaskItemID",Info);
        UIGrid _Grid = Grid.GetComponent<UIGrid>();
        _Grid.repositionNow = true;
        // Dictionary.Add throws if the same TaskInfo is added a second time before TaskListClear
        // runs.
        Objs.Add(Info,item);
        // /tips:使滑动部件强制刷新panel, 若不使用此方法则会导致scroll and panel 的expansion to reference size 失效, 无法和reference size 对齐

        UIScrollView sv = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
        sv.ResetPosition();
        InvalidatePanel();
    }

    void InvalidatePanel()
    {
        // Invoke finds InvalidatePanelImpl by name after 0.01 seconds, so renaming that method
        // silently stops the panel refresh.
        Invoke("InvalidatePanelImpl",0.01f);
    }

    void InvalidatePanelImpl()
    {
        UIPanel panel = Grid.transform.parent.gameObject.GetComponent<UIPanel>();
        panel.SetDirty();
    }

    void Awake() {
    XDataTaskListFrameWrapper XData = GetComponent<XDataTaskListFrameWrapper>();
    if (XData != null)
    {
        enabled = XData.enabled;
        Grid = XData.Grid;
        TaskItemObj = XData.TaskItemObj;
        Desc = XData.Desc;
        Target = XData.Target;
        Link = XData.Link;
        Title = XData.Title;
    }
}
}
