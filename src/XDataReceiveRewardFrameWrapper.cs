/*
 * Collects Inspector-assigned title labels, grid, reward item, background, content panel, group
 * transform and drag collider for a reward view, and registers its GameObject with the
 * CodeUpdateManager singleton on Awake.
 */
using UnityEngine;

public class XDataReceiveRewardFrameWrapper: MonoBehaviour {
	public UILabel LabelTitle;
	public UILabel LabelExtraTitle;
    public UIGrid Grid;
	public XDataChestRewardItem RewardItem;
	public UISprite BgSprite;
	public GameObject PanelContent;
	public Transform ItemGroupTrans;
	public GameObject SecretObj;
	public BoxCollider DragAreaCollider;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    // Use this for initialization
	void Start () {
	
	}
}
