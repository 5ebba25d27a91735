/*
 * Keeps an Inspector-assigned Frm GameObject and binds with CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataMessageBoxAnim : MonoBehaviour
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
