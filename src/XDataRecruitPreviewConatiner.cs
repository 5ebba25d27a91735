/*
 * Keeps an inspector-sized array of item objects and binds the GameObject to CodeUpdateManager by
 * type name during Awake.
 */
using UnityEngine;

public class XDataRecruitPreviewConatiner : MonoBehaviour
{
    public GameObject[] Items;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
