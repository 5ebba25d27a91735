/*
 * Holds name, level and count labels and an icon sprite for a soldier icon cell. Awake registers
 * it with the CodeUpdateManager singleton.
 */
using UnityEngine;

public class XDataSoldierIconItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UILabel SName;
    public UILabel SLevel;
    public UILabel SCount;
    public UISprite SIcon;
}
