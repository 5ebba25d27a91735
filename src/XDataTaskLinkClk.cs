/*
 * Holds a reference to a task item GameObject and registers its own GameObject with the
 * CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataTaskLinkClk : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject TaskItem;
}
