using UnityEngine;

/// <summary>
/// Holds labels, state GameObjects, a UIGrid of buttons and three button objects, registering with
/// CodeUpdateManager on Awake; three public button handlers are exposed for wiring.
/// </summary>
public class XDataArtifactSingleItem : MonoBehaviour
{
	public UILabel NameLabel;

	public UILabel SkillDesc;

	public GameObject EquipedObj;

	public GameObject LockObj;

	public GameObject BlackObj;

	public UIGrid Buttons;

	public GameObject EquipButton;

	public GameObject UpgradeButton;

	public GameObject GetButton;

	/// <summary>
	/// Passes GetType().Name, so the key follows the actual component class rather than a literal.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	private void Start()
	{
	}

	public void OnEnhanceBtn()
	{
	}

	public void OnWearBtn()
	{
	}

	public void OnFindBtn()
	{
	}
}
