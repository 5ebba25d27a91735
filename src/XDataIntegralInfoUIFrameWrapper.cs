/*
 * Holds description and reward labels, a rank UIGrid and a RankItem object. Awake passes the
 * runtime type name and GameObject to CodeUpdateManager.
 */
using UnityEngine;

public class XDataIntegralInfoUIFrameWrapper : MonoBehaviour 
{
    public UILabel DescTitle;
    public UILabel Desc;
    public UILabel RewardTitle;

    public UIGrid RankGrid;
    public UnityEngine.GameObject RankItem;

    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }
}
