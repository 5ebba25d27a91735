/*
 * Holds rank, name and score widgets for a ranking list entry plus a UseType choice, and registers
 * with the CodeUpdateManager singleton in Awake.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataTopItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UISprite Icon;
    public UISprite NoFirst;
    public UISprite NoSec;
    public UILabel LevelLabel;
    public UILabel nameLabel;
    public UILabel ScoreLabel;
    public UISprite Back;
    /// <summary>
    /// An unset enum field holds its zero value, so this is TopListItem unless the Inspector sets
    /// it otherwise.
    /// </summary>
    public UseType useType;

    public enum UseType
    {
        TopListItem,
        CrossTopListItem
    }
}
