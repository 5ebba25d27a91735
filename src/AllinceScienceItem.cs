/*
 * Shows one alliance tech entry. InitScienceItem stores the data and writes tech level and
 * alliance limit into child labels, clamping negatives to zero. Clicking sends RefreshAllianceTech
 * upward with the stored type.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
public class AllinceScienceItem : MonoBehaviour {
	public GameObject Picture;
	public GameObject Level;
	public GameObject Limit;
	private AllianceItemData data;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void  SetPicture(string name){
		Picture.GetComponent<UISprite>().spriteName=name;
	}
	public void SetTechLevel(int num){
		// Negative values display as zero, e.g. -1 shows "0".
		if (num < 0)
			num = 0;
		Level.GetComponent<UILabel>().text=num.ToString();
	}
	public void SetAllianceLimit(int num){
		if (num < 0)
			num = 0;
		Limit.GetComponent<UILabel>().text=num.ToString();
	}
	public void InitScienceItem(AllianceItemData da){
		this.data=da;
		this.SetTechLevel(data.techLevel);
		this.SetAllianceLimit(data.allianceLimitLevel);
	}
	public void UpdateScienceItem(){
	}
	void OnClick()
	{
		// The message reaches this object and its ancestors, carrying the type from the data
		// stored by InitScienceItem.
		SendMessageUpwards("RefreshAllianceTech",data.type);
	}
}
