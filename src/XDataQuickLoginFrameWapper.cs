/*
 * Keeps Inspector-assigned account, server, version and notice widgets, the new-user and
 * switch-account buttons and an entry collider for a quick login view, and on Awake registers its
 * GameObject with the CodeUpdateManager singleton.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataQuickLoginFrameWapper : MonoBehaviour
{
    public GameObject Account;
    public GameObject AccountLabel;
    public GameObject NameLabel;
    public GameObject ServerLabel;
    public GameObject SwitchAccountButton;
	public UILabel bundleVersion;
	public UILabel EditionOfficeNotice;
	public UILabel CopyrightNotice;
	public GameObject NewUserButton;
	public GameObject RegisterHint;
	public BoxCollider EnterBox;

	void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
