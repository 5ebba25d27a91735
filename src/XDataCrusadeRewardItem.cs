/*
 * Crusade reward row with a wave number label, a gold label, a reward grid and a reward template
 * object; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataCrusadeRewardItem : MonoBehaviour
{

    public UILabel waveNum;

    public UIGrid rewardGrid;

    public UILabel gold;

    public GameObject rewardTemplateItem;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

    void Start() 
    {

	}
}
