/*
 * On click, sends this button's Index up the hierarchy as a ClickOnGem message; Awake may take
 * Index from a sibling data component.
 */
using UnityEngine;

public class GemUnloadButton : MonoBehaviour {

	public int Index;

	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		SendMessageUpwards("ClickOnGem", Index);
	}
	void Awake () {
		XDataGemUnloadButton xDataComponent = this.GetComponent<XDataGemUnloadButton>();
		if(xDataComponent != null)
		{
			this.enabled = xDataComponent.enabled;
			Index = xDataComponent.Index;
		}
	}
}
