using System.Collections.Generic;
using UnityEngine;

namespace ZenmeRa.Tools.Profile
{
	public class ObjectCounter
	{
		/// <summary>
		/// Counts every loaded Unity object, including assets and inactive ones, by concrete
		/// runtime type; TryGetValue leaves count at 0 for a new type.
		/// </summary>
		public Dictionary<System.Type, int> GenerateSnapshot()
		{
			var curSnapshot = new Dictionary<System.Type, int>();
			var allObjs = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
			foreach (var obj in allObjs) {
				var type = obj.GetType();
				int count;
				curSnapshot.TryGetValue(type, out count);
				curSnapshot[type] = count + 1;                
			}
			return curSnapshot;
		}

		List<Dictionary<System.Type, int>> snapshotList = new List<Dictionary<System.Type, int>>();
	}
}
