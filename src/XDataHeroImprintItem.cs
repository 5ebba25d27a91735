/*
 * Holds name, icon, quality, type and star widgets, a progress bar with its label, and two state
 * objects, all registered with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHeroImprintItem : MonoBehaviour
{
    public UILabel Name;
    public UISprite Icon;
    public UISprite Quality;
    public UISprite TypeIcon;
    public UISprite Star;
    public UILabel numOnBar;
    public XDataProgressBarView ProgressBar;
    public GameObject CanRecuritText;
    public GameObject SoulToHero;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
