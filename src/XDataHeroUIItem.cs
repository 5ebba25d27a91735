using UnityEngine;

/// <summary>
/// Prefab half of HeroUIItem: level label, indicators and blood icons of a hero on the map.
/// </summary>
public class XDataHeroUIItem : MonoBehaviour
{
    public UILabel LevelLabel;
    public GameObject SelfIndicatorObj;
    public GameObject SelectedIndicatorObj;
    public UISprite[] BloodIcons;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
