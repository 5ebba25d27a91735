/// <summary>
/// Turns one row of list data into cards. HeroListItemData tags a value as a hero or a soul
/// fragment, HeroListItemContainerData either groups values as a Normal row or marks a Split row,
/// and HeroListItemContainer.InitiateByData shows the matching objects. Each call first hides
/// everything, then clones the hero or soul template for a slot the first time that slot needs it
/// and reuses the clone afterwards, so one container can be rebound to different rows.
/// </summary>
public class HeroListItemData
{
    /// <summary>
    /// Holds a view.PBViewHero when DType is Hero and a config.PBSoulFragmentConf when it is Soul;
    /// InitiateByData casts according to DType, so a mismatched pair throws InvalidCastException.
    /// </summary>
    public object Value;

    public Type DType;

    public enum Type
    {
        Hero,
        Soul
    }

    public HeroListItemData(Type t, object v)
    {
        DType = t;
        Value = v;
    }
}

public class HeroListItemContainerData
{
    public Type DType;
    private System.Collections.Generic.List<HeroListItemData> values;

    public HeroListItemContainerData(Type t = Type.Normal)
    {
        DType = t;
        values = new System.Collections.Generic.List<HeroListItemData>();
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers can also add to it directly.
    /// </summary>
    public System.Collections.Generic.List<HeroListItemData> Values
    {
        get
        {
            return values;
        }
    }

    public void addValue(HeroListItemData v)
    {
        values.Add(v);
    }

    public enum Type
    {
        Normal,
        Split
    }
}

public class HeroListItemContainer : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Cards per row; values after the second are ignored, and slots with no value stay hidden.
    /// </summary>
    private const int ItemCounts = 2;

    /// <summary>
    /// Per-slot caches filled lazily. A slot can hold both a hero clone and a soul clone; after
    /// resetState, only the one chosen for the current row is reactivated.
    /// </summary>
    private UnityEngine.GameObject[] Heros;
    private UnityEngine.GameObject[] Souls;
    private UnityEngine.GameObject Splite;
    public UnityEngine.GameObject HeroItem;

    public UnityEngine.GameObject SoulItem;
    public UnityEngine.GameObject SpliteItem;

    public HeroListItemContainer()
    {
    }

    /// <summary>
    /// Expects a HeroListItemContainerData; any other object makes the cast throw.
    /// </summary>
    private void InitiateByData(object data)
    {
        resetState();
        HeroListItemContainerData mdata = (HeroListItemContainerData)data;
        switch (mdata.DType)
        {
            case HeroListItemContainerData.Type.Normal:
                for (int i = 0; i < ItemCounts; i++)
                {
                    if (i < mdata.Values.Count)
                    {
                        HeroListItemData item = mdata.Values[i];
                        if (item.DType == HeroListItemData.Type.Hero)
                        {
                            if (Heros[i] == null)
                            {
                                UnityEngine.GameObject temp_instant = UnityEngine.Object.Instantiate(HeroItem);
                                temp_instant.transform.parent = transform;
                                if (i == 0)
                                {
                                    temp_instant.transform.localPosition = UnityEngine.Vector3.zero;
                                }
                                else if (i == 1)
                                {
                                    // The second card sits 382 units to the right of the first.
                                    temp_instant.transform.localPosition = new UnityEngine.Vector3(382, 0,0);
                                }
                                temp_instant.transform.localScale = UnityEngine.Vector3.one;
                                Heros[i] = temp_instant;
                            }

                            Heros[i].SetActive(true);

                            view.PBViewHero heroEnity = (view.PBViewHero)item.Value;
                            Heros[i].GetComponent<HeroListItem>().InitHeroItem(heroEnity);
                            // HeroListItem.OnClick sends this name as its message, so a tap on one
                            // of these cards selects the hero.
                            Heros[i].GetComponent<HeroListItem>().InitFunctionName("SelectHeroInList");
                        }

                        else if (item.DType == HeroListItemData.Type.Soul)
                        {
                            if (Souls[i] == null)
                            {
                                UnityEngine.GameObject temp_instant = UnityEngine.Object.Instantiate(SoulItem);
                                temp_instant.transform.parent = transform;
                                if (i == 0)
                                { 
                                    temp_instant.transform.localPosition = UnityEngine.Vector3.zero;
                                }
                                else if (i == 1)
                                {
                                    temp_instant.transform.localPosition = new UnityEngine.Vector3(382,0,0);
                                }
                                temp_instant.transform.localScale = UnityEngine.Vector3.one;
                                Souls[i] = temp_instant;
                            }

                            Souls[i].SetActive(true);

                            config.PBSoulFragmentConf soul = (config.PBSoulFragmentConf)item.Value;
                            Souls[i].GetComponent<HeroImprintItem>().InitImprintItem(soul);
                            Souls[i].GetComponent<HeroImprintItem>().InitFunctionName("ConvertSoulToHero");
                        }
                    }
                }
                break;

            case HeroListItemContainerData.Type.Split:
                if (Splite == null)
                {
                    UnityEngine.GameObject temp_instant = UnityEngine.Object.Instantiate(SpliteItem);
                    temp_instant.transform.parent = transform;
                    // The separator clone keeps the template's x and z but is placed at y 0 in
                    // this container.
                    UnityEngine.Vector3 vt = SpliteItem.transform.localPosition;
                    vt.y = 0;
                    temp_instant.transform.localPosition = vt;
                    temp_instant.transform.localScale = UnityEngine.Vector3.one;
                    Splite = temp_instant;
                }
                Splite.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Allocates the slot arrays on first use and deactivates every cached clone, so nothing from a
    /// previous row stays visible.
    /// </summary>
    private void resetState()
    {
        if (Heros == null)
        {
            Heros = new UnityEngine.GameObject[ItemCounts];
        }
        if (Souls == null)
        {
            Souls = new UnityEngine.GameObject[ItemCounts];
        }

        foreach (UnityEngine.GameObject g in Heros)
        {
            if (g != null) g.SetActive(false);
        }

        foreach (UnityEngine.GameObject g in Souls)
        {
            if (g != null) g.SetActive(false);
        }

        if (Splite != null)
        {
            Splite.SetActive(false);
        }
    }

    private void Awake()
    {
        var xData = GetComponent<XDataHeroListItemContainer>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.HeroItem = xData.HeroItem;
            this.SoulItem = xData.SoulItem;
            this.SpliteItem = xData.SpliteItem;
            // Hides the separator template so only its clones appear; this runs only when XData is
            // present.
            SpliteItem.SetActive(false);
        }
    }

}
