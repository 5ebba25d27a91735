/*
 * Holds references for a glyph picker: selected ids, two list wrappers and a count label. Awake
 * passes its type name to CodeUpdateManager.
 */
using UnityEngine;

public class XDataGlyphSelectFrameWrapper : MonoBehaviour
{

	/// <summary>
	/// A public const is compiled into every assembly that uses it, so changing 6 requires those
	/// assemblies to be rebuilt.
	/// </summary>
	public const int MaxSelectionCount = 6;


	public long[] selectedGlyphIds;
	public XDataGlyphListWapper glyphListController;
    public XDataGlyphFragmentViewWapper fragmentListController;
	public UILabel SelectedCountLabel;


	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
