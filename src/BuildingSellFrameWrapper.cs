/*
 * Writes the building sell description into the UILabel on Desc; Awake may first replace Desc with
 * the reference held by an XDataBuildingSellFrameWrapper on the same object.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using config;

public class BuildingSellFrameWrapper : MonoBehaviour {

    public GameObject Desc;

	// Use this for initialization
	void Start () {
	
	}

    public void SetBuildingSellDesc(string Text)
    {
        UILabel label = Desc.GetComponent<UILabel>();
        label.text = Text;
    }

	// Update is called once per frame
	void Update () {
	
	}

    private void Awake()
    {
        XDataBuildingSellFrameWrapper xd = this.GetComponent<XDataBuildingSellFrameWrapper>();
        if (xd != null)
        {
            this.enabled = xd.enabled;
            this.Desc = xd.Desc;
        }
    }
}
