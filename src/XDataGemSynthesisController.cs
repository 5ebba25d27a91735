/*
 * Collects paired Before/After labels, cost and target widgets, a gem config record and a count
 * for the inspector. Awake then registers the GameObject with CodeUpdateManager by class name.
 */
using config;
using UnityEngine;

public class XDataGemSynthesisController : MonoBehaviour
{
    public UILabel SynthesisNumLabel;
    public UILabel CostNumLabel;
    public UISprite TargetIcon;
    public UISprite CostIcon;
    public UILabel BeforeNameLabel;
    public UILabel AfterNameLabel;
    public UILabel BeforeAttLabel;
    public UILabel AfterAttLabel;
    public UILabel BeforeAttNumberLabel;
    public UILabel AfterAttNumberLabel;
    public UILabel GoldLabel;
    public PBGemConf conf;
    /// <summary>
    /// The initializer only sets the value for newly added components; a value saved in a scene or
    /// prefab replaces the 1 when Unity deserializes it.
    /// </summary>
    public int synthesisNum = 1;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
