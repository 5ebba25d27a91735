/*
 * Holds a count label, two UIGrid references and two GameObjects. Awake passes the runtime type
 * name to CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroAltarChooseFrameWrapper : MonoBehaviour
{
	public UILabel LabelChooseNumber;
	public UIGrid GridHero;
	public UIGrid GridSoul;
	public GameObject GOHero;
	public GameObject GOSoul;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
