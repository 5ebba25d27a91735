/*
 * Holds Inspector-set region objects, item objects, scroll view, camera, background sprites and
 * share button for an upgrade view, and registers its GameObject with the CodeUpdateManager
 * singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataPlayerUpgradeFrameWrapper : MonoBehaviour
{
	public GameObject RegionUp;
	public GameObject RegionMiddle;
	public GameObject RegionDown;
	public GameObject RegionDownBg;
	public GameObject RaiseItemObject;
	public GameObject RewardItemObject;
    public GameObject UpgradeItemObject;
    public GameObject ScrollViewObject;
    public GameObject CameraObject;

	public UISprite SpriteBg;
	public UISprite SpriteBg2;

	public GameObject ShareBtn;

    // Use this for initialization
    void Awake()
    {
        // Unity calls Awake once per instance, before Start.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
    // Use this for initialization
    void Start()
    {
    
    }
}
