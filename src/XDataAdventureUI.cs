/*
 * Holds the adventure map's scene references, set on the prefab, and when the object wakes hands
 * it to CodeUpdateManager.bind, keyed by this component's type name.
 */
using UnityEngine;

/// <summary>
/// Prefab half of AdventureUI: the adventure map's indicators, mode button and chapter navigation.
/// </summary>
public class XDataAdventureUI : MonoBehaviour
{
    public GameObject ChestMaskObj;
    public GameObject GuidingHandObj;
    public GameObject[] ChapterNavigationButtonObjs;
    public GameObject NewMailIndicator;
    public GameObject NewTaskIndicator;
    public GameObject EliteBattleIndicator;
    public GameObject NewDailyTaskIndicator;
    public GameObject BagIndicator;
    public GameObject HeroFormationIndicator;
    public GameObject SwitchingMaskObj;
    public UIButton ModeButton;
    public GameObject ModeButtonEffectObj;
    public UILabel ModeLabel;
    public UILabel EliteChallengeCountLabel;

    private void Awake()
    {
        // The key comes from the runtime type, so a subclass of this class would register under
        // its own name, not this one's.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
