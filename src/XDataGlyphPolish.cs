/*
 * Groups left and right columns of lock, title, icon, description and value widgets, cost widgets
 * and two UIButtons, all assigned in the inspector. Awake binds the GameObject to
 * CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataGlyphPolish : MonoBehaviour
{
    public UIAtlas iconAtlas;
    public UILabel title;
    /// <summary>
    /// Only the right column has a rightMax array and its own root object; the left column has
    /// neither.
    /// </summary>
    public UISprite[] leftLock;
    public UILabel[] leftTitle;
    public UISprite[] leftIcon;
    public UILabel[] leftDesc;
    public UILabel[] leftVal;
    public GameObject rightRoot;
    public UISprite[] rightLock;
    public UILabel[] rightTitle;
    public UISprite[] rightIcon;
    public UILabel[] rightDesc;
    public UILabel[] rightVal;
    public UILabel[] rightMax;
    public GameObject costRoot;
    public UISprite[] costIcon;
    public UILabel[] costVal;
    public UIButton btnSave;
    public UIButton btnPolishReCast;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}
