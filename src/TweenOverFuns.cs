/*
 * Offers a public method that deactivates the GameObject this component is on.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;

public class TweenOverFuns : MonoBehaviour {
	
	public TweenOverFuns()
	{
	}
	
	public void DisableGameObj()
	{
		this.gameObject.SetActive(false);
	}
}
