/*
 * Holds a task Grid, a TaskItemObj, a Title label and Desc, Target and Link objects, and binds
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataTaskListFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject TaskItemObj;
    public UILabel Title;
    public GameObject Desc;
    public GameObject Target;
    public GameObject Link;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
