/*
 * Holds widget references for an abyss chest panel and registers its GameObject with the
 * CodeUpdateManager singleton during Awake, keyed by the runtime type name. The close and fetch
 * handlers have empty bodies.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAbyssChestFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnCloseBtn()
    {
    }

    public void OnFetchBtn()
    {
    }

    public UILabel TitleLabel;
    public UILabel DescLabel;
    public XDataAbyssDropItem XDropItem;
    public UIGrid Grid;
    public UnityEngine.GameObject WithdrawBtnObj;
    public UnityEngine.GameObject WithdrawnPromptLabel;
}
