/*
 * Keeps Inspector-assigned account, password, repeated password and Agree objects for a
 * registration view and registers its GameObject with the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRegisterAccountFrameWapper : MonoBehaviour
{
    public GameObject Account;
    public GameObject Password;
    public GameObject PasswordRepeat;
    public GameObject Agree;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
}
