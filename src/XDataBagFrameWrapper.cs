/*
 * Holds a grid, an item template, an empty-state indicator, an infinite list populator and two
 * arrays of button objects, all from the inspector. Awake binds with CodeUpdateManager.
 */
using UnityEngine;

public class XDataBagFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject TemplateItem;
    public GameObject NoItemIndicator;
    public LittleEmpire2.Base.InfiniteList.XDataInfiniteListPopulator listPopulator;

    /// <summary>
    /// UpButtons and DownButtons are sized separately in the inspector; nothing here keeps them
    /// equal.
    /// </summary>
    public GameObject[] UpButtons;
    public GameObject[] DownButtons;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }
}
