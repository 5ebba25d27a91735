/*
 * Shared item view with five atlases, icon, soul and fragment sprites, background and decoration
 * sprites, name and number labels, star objects and level display. Several classes extend it, and
 * it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataLotteryItem : MonoBehaviour
{
    public float StarPosScaleX = 1;

    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas ArtifactAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas SkillAtlas;

    public UISprite Icon;
    public UISprite SoulIcon;
    public UISprite EquipFragmentIcon;

    public UISprite IconBackGoundTex;
    public UISprite IconBackGound;
    public UISprite IconDecoration;
    public UISprite IconSoulFlag;

    public UILabel NumText;
    public UISprite SelectSprite;
    public UILabel NameText;
    public GameObject Star;
    public GameObject StarParent;
    public GameObject ArtifactBoarder;
    public UISprite HeroStarSprite;
    public UILabel Level;
    public GameObject Fragment;

    // Use this for initialization
    void Awake()
    {
        // Subclasses such as XDataArtSynItem declare their own private Awake that makes the same
        // call.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

	void Start()
    {

	}
}
