/*
 * On Awake, binds its GameObject to the CodeUpdateManager singleton under its runtime type name.
 */
using UnityEngine;

public class XDataChannelMessageReceiver : MonoBehaviour
{
	void Awake(){
		SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name,this.gameObject);
	}
}
