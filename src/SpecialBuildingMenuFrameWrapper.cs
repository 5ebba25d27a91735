/*
 * In Awake, copies only the enabled state from an XDataSpecialBuildingMenuFrameWrapper component
 * on the same object, when one exists; Start and Update do nothing.
 */
using UnityEngine;
using config;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;



public class SpecialBuildingMenuFrameWrapper : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}



	//Awake
	private void Awake()
	{
		XDataSpecialBuildingMenuFrameWrapper xData = base.GetComponent<XDataSpecialBuildingMenuFrameWrapper>();
		if(xData != null)
		{
			this.enabled = xData.enabled;

		}
	}
}
