using UnityEngine;

/// <summary>
/// Holds the language selection screen: item object and grid.
/// </summary>
public class XDataLanguageSelectionFrameWrapper : MonoBehaviour
{
	public GameObject LanguageItemObj;
	public UIGrid Grid;

	void Awake()
	{
		// Bound by class name at wake.
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}

	/// <summary>
	/// The language items' trigger calls this half; the wrapper reads UIEventTrigger.current, so the
	/// call is handed on while the trigger runs.
	/// </summary>
	public void OnLanguageItemClick()
	{
		GetComponent<LanguageSelectionFrameWrapper>().OnLanguageItemClick();
	}

	/// <summary>
	/// Empty: the OK button reaches the wrapper's own OnOK through UIRoot.
	/// </summary>
	public void OnOK()
	{
	}
}
