/*
 * Holds glyph decompose frame references and passes its type name and GameObject to
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataGlyphDecomposeFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// The slot buttons and decompose items are separate arrays, each indexed in the order set in
    /// the inspector.
    /// </summary>
    public UIButton[] glyphSlotButtons;
    public XDataGlyphDecomposeItem[] glyphDecomposeItems;
    public UILabel CostLabel;
	public ParticleSystem DecomposeEffect;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }
	
}
