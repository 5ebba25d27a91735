/*
 * Holds a sub-item object, two cost labels and a UIGrid. Awake passes the type name and GameObject
 * to CodeUpdateManager.
 */
using UnityEngine;

public class XDataLootListFrameWrapper : MonoBehaviour
{

    public GameObject SubItem;

    public UILabel LabelCost;
    public UILabel LabelGrabProtect;
    
    public UIGrid Grid;

	//盗贼掉落界面
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
