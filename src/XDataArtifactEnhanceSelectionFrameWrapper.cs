/*
 * Has no fields; it only hands its type name and object to CodeUpdateManager in Awake.
 */
using UnityEngine;

public class XDataArtifactEnhanceSelectionFrameWrapper : MonoBehaviour
{
    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }

    // Use this for initialization
	void Start () {
	
	}
}
