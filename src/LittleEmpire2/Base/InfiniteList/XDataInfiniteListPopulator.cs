/*
 * Holds list generation settings (item prefab, log flag, item and section tags) and on Awake binds
 * its GameObject to the CodeUpdateManager singleton.
 */
using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
	public class XDataInfiniteListPopulator : MonoBehaviour {

		// generator object settings
		public Transform itemPrefab;  
		public bool enableLog ;

		public string listItemTag = "listItem";
		public string listSectionTag = "listSection";


		void Awake()
		{
			SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
		}

		void Start () {		
		}


	}
}
