/*
 * Collects the four HP bar sprites from an atlas into a static table and records the atlas size
 * for SlicedProgressBar. It also creates bar instances on demand. ShowHp then hands the table to
 * an item's HPProgressHelper together with the old and new HP ratios.
 */
using UnityEngine;

public class HPProgressBarContainerWrapper : MonoBehaviour
{

    public UIAtlas HpBarAtlas;
    public GameObject ProgressBatItem;

    void Start()
    {
        BuildSpriteDataInfoFromAtlas();
    }

    /// <summary>
    /// Static and shared by every instance, and filled in Start. Until then its entries are null,
    /// and any sprite name missing from the atlas leaves its slot null.
    /// </summary>
    private static UISpriteData[] hpBarSpriteData = new UISpriteData[4];
    
    private void BuildSpriteDataInfoFromAtlas()
    {
        foreach (UISpriteData spriteData in HpBarAtlas.spriteList)
        {
            if (spriteData.name.Equals("panel_xuetiao_black"))
            {
                hpBarSpriteData[0] = spriteData;
            }
            else if (spriteData.name.Equals("panel_xuetiao_red"))
            {
                hpBarSpriteData[1] = spriteData;
            }
            else if (spriteData.name.Equals("panel_xuetiao_green"))
            {
                hpBarSpriteData[2] = spriteData;
            }
            else if (spriteData.name.Equals("panel_xuetiao_yellow"))
            {
                hpBarSpriteData[3] = spriteData;
            }
        }


        SlicedProgressBar.atlasWidth = HpBarAtlas.texture.width;
        SlicedProgressBar.atlasHeight = HpBarAtlas.texture.height;
    }
    

    public GameObject NewHpBarItem()
    {
         // Clones start inactive and parented here, so the caller activates them when needed.
         GameObject go = Instantiate(ProgressBatItem);
         go.SetActive(false);
         go.transform.parent = transform;
         return go;
    }

    public static void ShowHp(Transform camera, int currentHp, int deltaHp, int maxHp, bool isAddHp, GameObject item, bool forceSetPorgress, SlicedProgressBar barMesh, Vector3 center)
    {
        // Rebuilds the HP before the change: damage of 10 that leaves 30 means the old value was
        // 40, so with a max of 100 the bar moves from 0.4 to 0.3. A maxHp of 0 yields infinite or
        // NaN ratios.
        int oldHp = isAddHp ? (currentHp - deltaHp) : (currentHp + deltaHp);

        var hpBarItem = item.GetComponent<HPProgressHelper>();

        hpBarItem.SetCameraTrans(camera, hpBarSpriteData, barMesh);

        hpBarItem.ChangeHpValueTo((float)oldHp / maxHp, (float)currentHp / maxHp, forceSetPorgress);
    }


    void Awake()
    {
        XDataHPProgressBarContainerWrapper data = GetComponent<XDataHPProgressBarContainerWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            ProgressBatItem = data.ProgressBatItem;
            HpBarAtlas = data.HpBarAtlas;
        }
    }
}
