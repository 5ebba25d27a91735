/*
 * Tags a recruit grid slot with an index and reports clicks on it to ancestor objects through
 * Unity's SendMessageUpwards.
 */
using UnityEngine;

public class RecruitLotteryItem : MonoBehaviour
{
    public int index = 0;
   
    
    // Use this for initialization
    public void Start()
    {
        // Strips the first child's Collider and UIButton, so that child no longer handles clicks
        // itself.
        if (transform.childCount > 0)
        {
            Collider col = transform.GetChild(0).GetComponent<Collider>();
            if (null != col)
            {
                Destroy(col);
            }
            
            UIButton btn = transform.GetChild(0).GetComponent<UIButton>();
            if (null != btn)
            {
                Destroy(btn);
            }
        }  
    }

    public void SendClickMessage()
    {
        Logger.Log("SendMessageUpwards OnClickGridItem");
        // OnClickGridItem methods on this object and its ancestors receive the index; by Unity's
        // default, having no receiver is logged as an error.
        SendMessageUpwards("OnClickGridItem", index);
    }

    private void Awake()
    {
        XDataRecruitLotteryItem info = this.GetComponent<XDataRecruitLotteryItem>();
        if (null != info)
        {
            this.enabled = info.enabled;
            this.index = info.index;
        }
    }
}
