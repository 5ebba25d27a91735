/*
 * Holds a language label and a check-mark object, and registers the GameObject with
 * CodeUpdateManager by class name in Awake.
 */
using UnityEngine;

public class XDataLanguageItem : MonoBehaviour
{
    public UILabel LanguageLabel;
    public GameObject CheckObj;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
