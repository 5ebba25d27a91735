/*
 * Holds a title label and four numbered name and description label pairs as separate fields rather
 * than arrays, and does the usual Awake registration with CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroGroupItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Name1;
    public UILabel Desc1;
    public UILabel Name2;
    public UILabel Desc2;
    public UILabel Name3;
    public UILabel Desc3;
    public UILabel Name4;
    public UILabel Desc4;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
