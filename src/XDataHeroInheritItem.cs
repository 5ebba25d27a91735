/*
 * Stores a 64-bit ID, which is 0 until assigned, plus GameObject references for name, quality,
 * level and icon, and binds the host object to CodeUpdateManager by class name in Awake.
 */
using UnityEngine;

public class XDataHeroInheritItem : MonoBehaviour
{
    public long ID;
    public GameObject Name;
    public GameObject Quality;
    public GameObject Level;
    public GameObject Icon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
