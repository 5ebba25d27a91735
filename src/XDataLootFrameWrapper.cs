/*
 * Holds the references for a loot frame: artifact grids and item, two panels, timer objects,
 * arrows, cost labels, an effect and a combiner. Awake passes the runtime type name and GameObject
 * to CodeUpdateManager.
 */
using UnityEngine;

public class XDataLootFrameWrapper : MonoBehaviour
{
	public UIGrid ArtifactGrid;
	public UIGrid ArtifactCombineGrid;	
	public GameObject ArtifactItem;
	public Transform ArtifactPanel;
	public Transform CombinePanel;
	public GameObject LeftTimeObject;
	public GameObject LeftTimeBackGround;
	public UILabel WarAvoidTimer;
	public GameObject CenterTex;
	/// <summary>
	/// A BoxCollider is a physics component, separate from the NGUI widgets.
	/// </summary>
	public BoxCollider CombineButtonCollider;
	public GameObject arrowUp0;
	public GameObject arrowDown0;
	public GameObject arrowUp1;
	public GameObject arrowDown1;

    public UILabel LabelCost;
    public UILabel LabelGrabProtect;
    public UILabel currentPower;

    public GameObject effect;
	//盗贼掉落界面
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
	/// <summary>
	/// Although this field is declared after the methods, C# treats it the same as the others;
	/// Unity's inspector lists it last because it is declared last.
	/// </summary>
	public XDataArtifactCombiner combiner;
}
