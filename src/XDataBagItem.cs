/*
 * Bag entry that wraps an XDataLotteryItem view with use buttons and texts, a bar sprite, a
 * fragment count and a worn marker; it binds with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataBagItem : MonoBehaviour
{

    public XDataLotteryItem lotteryItem;
    public GameObject UseButton;
    public GameObject ItemUseButton;
    public UILabel ButtonText;
    public UISprite SpriteBar;
    public UILabel FragmentNumber;
    public GameObject AleadyWear;
    public UILabel ItemUseText;
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

    void Start()
    {

	}
}
