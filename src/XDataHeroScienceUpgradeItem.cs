/*
 * References the name, level and description labels and a texture as plain GameObjects, so callers
 * must look up the components themselves; Awake binds to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroScienceUpgradeItem : MonoBehaviour
{
    public GameObject NameLabel;
    public GameObject textureUI;
    public GameObject LevelLabel;
    public GameObject DescLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
