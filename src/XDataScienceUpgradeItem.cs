/*
 * References name, texture and level objects as plain GameObjects, and binds the host GameObject
 * to CodeUpdateManager by class name during Awake.
 */
using UnityEngine;

public class XDataScienceUpgradeItem : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject textureUI;
    public GameObject LevelLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
