/*
 * Holds a cost label, six hero slot objects, a reset object, effect objects, close buttons and two
 * tabs for an altar frame. Awake passes the type name to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroAltarFrameWrapper : MonoBehaviour
{
    public UILabel LabelResetCost;
    /// <summary>
    /// The slots are six separate fields, not an array, so they cannot be reached by an index.
    /// </summary>
    public GameObject GOHero0;
    public GameObject GOHero1;
    public GameObject GOHero2;
    public GameObject GOHero3;
    public GameObject GOHero4;
    public GameObject GOHero5;
    public GameObject GOHeroReset;
    public GameObject effect;
	public GameObject effectXianJi;
    public GameObject[] closeButtons;
	public GameObject Tab1;
	public GameObject Tab2;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    void Start()
    {
    }
}
