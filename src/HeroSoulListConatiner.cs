/// <summary>
/// Holds item objects that Awake copies from XDataHeroSoulListConatiner when present;
/// InitiateByData takes data but changes nothing.
/// </summary>
public class HeroSoulListConatiner : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] Items;

    public HeroSoulListConatiner()
    {
    }

    private void InitiateByData(object data)
    {
    }

    void Awake()
    {
        var xdata = GetComponent<XDataHeroSoulListConatiner>();
        if (xdata != null)
        {
            this.enabled = xdata.enabled;
            this.Items = xdata.Items;
        }
    }

}
