/*
 * On Start, if the parent has a UIScrollView, waits via a coroutine and then calls ResetPosition
 * on it; otherwise logs an error.
 */
using System.Collections;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
	using Object = UnityEngine.Object;

	[RequireComponent(typeof(UISprite))]
	public class MapBackgroundSprite : MonoBehaviour
	{
		private void Start()
		{
			UIScrollView scroll = transform.parent.gameObject.GetComponent<UIScrollView>();
			if (scroll)
			{
				StartCoroutine(ResetParentPosition());
			}
			else
			{
				Logger.Log("[Error] Failed to get parent UIScrollView in MapBackgroundSprite.");
			}
		}

		private IEnumerator ResetParentPosition()
		{
			// Yielding puts the reset after this Start call; the parent's scroll view is looked up
			// again at that point.
			yield return new WaitForSeconds(0f);

			UIScrollView parentScrollView = transform.parent.gameObject.GetComponent<UIScrollView>();
			parentScrollView.ResetPosition();
		}
	}
}
