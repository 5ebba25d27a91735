using UnityEngine;

/// <summary>
/// Holds button and state GameObjects plus a label, registers with CodeUpdateManager on Awake, and
/// exposes four public handler methods for wiring.
/// </summary>
public class XDataAllianceInstanceRewardItem : MonoBehaviour
{
	public GameObject BtnApply;

	public GameObject ApplyNormalObj;

	public GameObject ApplyedObj;

	public UILabel ApplyLabel;

	public GameObject BtnDetail;

	public GameObject BtnDistribute;

	private void Start()
	{
	}

	/// <summary>
	/// Although declared after Start, this still runs first, since Unity always calls Awake before
	/// Start.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	public void OnDetail()
	{
	}

	public void OnApply()
	{
	}

	public void OnDistribute()
	{
	}

	public void OnCancelApply()
	{
	}
}
