/*
 * Holds no logic beyond Awake, which copies the enabled flag from an XDataMasterSlaveItem on the
 * same object.
 */
using UnityEngine;

public class MasterSlaveItem : MonoBehaviour {

	void Start () {
	
	}
    void Update()
    {

    }
    private void Awake()
    {
        XDataMasterSlaveItem xDataObj = gameObject.GetComponent<XDataMasterSlaveItem>();
        if (xDataObj != null)
        {
            this.enabled = xDataObj.enabled;
        }
    }
}
