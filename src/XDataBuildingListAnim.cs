/*
 * Keeps one Inspector-assigned GameObject, Frm, and binds its type name and GameObject with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataBuildingListAnim : MonoBehaviour
{

    public GameObject Frm;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
