/*
 * In Awake, takes its enabled state from an XDataMasterSlaveFrameWrapper on the same object if one
 * exists; otherwise it does nothing.
 */
using UnityEngine;

public class MasterSlaveFrameWrapper : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
    
    }

    void Awake()
    {
        XDataMasterSlaveFrameWrapper NewWrapper = this.GetComponent<XDataMasterSlaveFrameWrapper>();
        if (NewWrapper != null)
        {
            this.enabled = NewWrapper.enabled;           
        }

    }
}
