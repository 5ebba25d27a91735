using UnityEngine;

/// <summary>
/// Keeps a spawned effect at an offset from a bone without parenting it, so the effect can go
/// back to its pool on its own. The offset is in the bone's local space. It stops following once
/// the bone is gone.
/// </summary>
public class FollowParent : MonoBehaviour
{
    public Transform parent;
    public Vector3 offset;

    public static FollowParent Active(GameObject go, Transform parent, Vector3 offset)
    {
        FollowParent follow = go.GetComponent<FollowParent>();
        if (null == follow)
        {
            follow = go.AddComponent<FollowParent>();
        }
        follow.parent = parent;
        follow.offset = offset;
        follow.enabled = true;
        follow.Follow();
        return follow;
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (null == parent)
        {
            this.enabled = false;
            return;
        }
        transform.position = parent.TransformPoint(offset);
    }
}
