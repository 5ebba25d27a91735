/*
 * Fieldless; on Awake it binds itself with the CodeUpdateManager singleton.
 */
using UnityEngine;

public class XDataShakeCamera : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
	}
	
	void Start () {
	
	}
}
