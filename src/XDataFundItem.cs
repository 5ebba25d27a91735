/*
 * Exposes two labels and two button objects for the inspector, and Awake registers the host
 * GameObject with CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataFundItem : MonoBehaviour
{
    public UILabel RewardMojo;
    public UILabel Lv;
    public GameObject Btn;
    public GameObject GotBtn;
	
	private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
