using UnityEngine;

/// <summary>
/// Put on a 3D model shown inside an NGUI screen: from its first frame on, every renderer under
/// it draws at RenderQueue (4000, as the screens set by hand elsewhere), after the regular
/// geometry, so the model shows over the screen. Effects added in the same frame are included.
/// </summary>
public class RenderQueueController : MonoBehaviour
{
    public int RenderQueue = 4000;

    void Start()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.material.renderQueue = RenderQueue;
        }
    }
}
