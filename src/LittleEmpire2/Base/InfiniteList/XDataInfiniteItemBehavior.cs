/*
 * Holds an item's background widget and callback name, and on Awake binds its GameObject to the
 * CodeUpdateManager singleton.
 */
using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
	public class XDataInfiniteItemBehavior : MonoBehaviour {

		public UIWidget backgroundSprite;
		public string initiateCallback = "InitiateByData";
		void Awake()
		{
			SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
		}

		void Start ()
		{}    
	}
}
