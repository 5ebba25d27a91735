/*
 * Only binds its type name and GameObject with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHPHelper : MonoBehaviour {

	void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start () {
	}
	
}
