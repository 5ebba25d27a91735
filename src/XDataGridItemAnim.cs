/*
 * Keeps one Frm GameObject reference and binds with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataGridItemAnim : MonoBehaviour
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
