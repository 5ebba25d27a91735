using UnityEngine;

using LittleEmpire2.GameLogic.UI;

public class FBImplForiOSCallBack : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Both handlers have empty bodies, so login and feed callbacks received here have no effect.
    /// </summary>
    void FBImplForiOSLogin(string token)
    {
    }
    
    void FBImplForiOSFeed(string result)
    {
    }

    private void Awake()
    {
        // Only the enabled state is taken from the XData component; there are no other fields to
        // copy.
        XDataFBImplForiOSCallBack xData = GetComponent<XDataFBImplForiOSCallBack>();
        if (xData != null)
        {
            enabled = xData.enabled;
        }
    }
}
