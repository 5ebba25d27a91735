/// <summary>
/// Holds an Inspector-set array of item GameObjects and registers its GameObject with the
/// CodeUpdateManager singleton in Awake.
/// </summary>
public class XDataShopItemContainer : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] Items;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }
}
