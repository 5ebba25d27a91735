/*
 * Holds inspector-assigned references for a rank view (a grid, an item object, two labels and an
 * icon), and passes its type name and object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataAllianceAdventurePersonRankFrameWrapper : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject DamagedItemObj;
    public UILabel AllianceName;
    public UILabel KillTime;
    public XDataLotteryItem Icon;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }
}
