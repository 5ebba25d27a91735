/*
 * Moves a 3D chicken model along a path by the share of its run already elapsed. Once that share
 * passes 1.0, the object is destroyed instead of being placed. A click opens the chicken's info
 * frame.
 */
using UnityEngine;
using rpc;
using LittleEmpire2.GameLogic.UI;

public class Move3DChickenItem : MonoBehaviour {

    private Vector3[] path;

    private PBChickenRunLootSearchMessage.PBTarget target;

    private float endTime;
    private float totalTime;

    private int buffId;
    private int buffLevel;

    public void Init(PBChickenRunLootSearchMessage.PBTarget target, Vector3[] path,int buffId,int buffLevel)
    {
        this.target = target;
        this.path = path;
        this.buffId = buffId;
        this.buffLevel = buffLevel;
        endTime = Time.realtimeSinceStartup + target.remainTime;
        totalTime = target.totalTime;
        transform.Rotate(Vector3.up, -90);
        GetComponent<Animation>().Play("walk");
    }

    void Update () {
        // With totalTime 100 and remainTime 40 at Init, the model starts at 0.6 of the path and
        // reaches the end 40 seconds later.
        float percentage = 1.0f - (endTime - Time.realtimeSinceStartup) / totalTime;

        if (percentage > 1.0f)
        {
            percentage = 1.0f;
            Destroy(this.gameObject);
            return;
        }

        iTween.PutOnPath(transform, path, percentage); 
	}

    void OnClick()
    {
        ChickenInfoFrame.Instance.OpenChickenInfoFrame(target, buffId, buffLevel,true);
    }
}
