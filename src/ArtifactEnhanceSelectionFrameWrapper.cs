/*
 * Component whose Start and Update callbacks are both empty.
 */
using UnityEngine;

public class ArtifactEnhanceSelectionFrameWrapper : MonoBehaviour 
{
    void Start()
    {

    }

    void Update()
    {

    }
}
