/*
 * Recruit lottery entry whose only field is an index; it binds with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataRecruitLotteryItem : MonoBehaviour
{
    public int index;
    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
    }

    void Start()
    {

	}
}
