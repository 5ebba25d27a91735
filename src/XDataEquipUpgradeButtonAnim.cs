/*
 * Keeps an Inspector-assigned Frm GameObject and on Awake binds its type name and GameObject with
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataEquipUpgradeButtonAnim : MonoBehaviour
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
