using UnityEngine;

/// <summary>
/// Holds two labels and registers its GameObject with CodeUpdateManager on Awake; it defines no
/// Start.
/// </summary>
public class XDataAllianceReportItem : MonoBehaviour
{
	public UILabel MessageLabel;

	public UILabel DateTimeLabel;

	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
}
