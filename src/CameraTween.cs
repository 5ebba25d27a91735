/*
 * Moves its GameObject around the iTween path "myPath" on a 10-second loop, facing a point 0.05
 * ahead. The ValueTo tween feeds percentage through SlidePercentage, and LateUpdate places the
 * object and turns it.
 */
using UnityEngine;

public class CameraTween : MonoBehaviour {

    public float percentage=0f;
    public Vector3[] myPath;

    private void Start()
    {
        myPath = iTweenPath.GetPath("myPath");
        iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",10,"easetype",iTween.EaseType.linear,"onupdate","SlidePercentage","looptype",iTween.LoopType.loop));
    }

    private void LateUpdate()
    {
        iTween.PutOnPath(gameObject,myPath,percentage);
        // Near the end the look-ahead wraps to the start of the loop; 0.97 looks at 0.02.
        if(percentage > 0.95)
            transform.LookAt(iTween.PointOnPath(myPath,percentage + 0.05f - 1));
        else
            transform.LookAt(iTween.PointOnPath(myPath,percentage + 0.05f ));
    }

    private void SlidePercentage(float p){
        percentage = p;
    }
}
