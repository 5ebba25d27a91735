/*
 * Holds an item gid, a level and a show-number flag, and binds with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

public class XDataQuickItemInfo : MonoBehaviour
{
    public int Gid;
    public int Level;
    public bool NeedShowNum;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
      
    }

	void Start()
    {

	}
}
