/*
 * Fills the Name and Location labels of a found-user panel from a user record's name and address.
 */
using UnityEngine;
using view;

public class FindUserFrameWrapper : MonoBehaviour
{
    public GameObject Title;
    public GameObject Name;
    public GameObject Location;
    
	void Start () 
	{
	}
	
	void Update () 
	{
	}
    
    void UpdateFindUser(PBViewUserSimple FindUser)
    {
    	UILabel tText = Title.GetComponent<UILabel>();
    	tText = Name.GetComponent<UILabel>();
    	tText.text = FindUser.name;
    	tText = Location.GetComponent<UILabel>();
    	tText.text = FindUser.address;
    }
}
