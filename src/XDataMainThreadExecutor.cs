/*
 * On Awake, binds its GameObject to the CodeUpdateManager singleton under its runtime type name.
 */
using UnityEngine;

public class XDataMainThreadExecutor : MonoBehaviour {

	void Awake(){
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name,this.gameObject);
	}

	void Start () {
	
	}
	

}
