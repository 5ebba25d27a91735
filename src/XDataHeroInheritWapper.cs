/*
 * Holds the references for a hero inherit frame: old and new name, quality and level objects, an
 * experience bar, a grid, reward labels and a confirm button. Awake passes the type name to
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataHeroInheritWapper : MonoBehaviour
{
	public GameObject Name;
    public GameObject NewHeroName;

    /// <summary>
    /// OldQuality and Quality are UISprite components, while the name and level entries are plain
    /// GameObjects.
    /// </summary>
    public UISprite OldQuality;
    public UISprite Quality;


    public GameObject OldLevel;
	public GameObject NewLevel;

	public GameObject ExpBar;
	public GameObject ExpLabel;

	public GameObject Grid;
	public GameObject HeroItem;

	public UILabel addLevel;
	public UILabel addExp;

    public GameObject pic;
    public GameObject newHerpPic;

    public GameObject NoTeacher;

	public UIButton ConfirmButton;
	public GameObject RewardRoot;
	public UILabel[] Rewards;

	void Awake()
	{
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}

	void Start()
	{
	}
}
