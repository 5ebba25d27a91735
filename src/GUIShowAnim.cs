/*
 * Animates a GUI frame opening and closing by tweening the orthographicSize of the Camera on this
 * object. Opening goes from ScaleFrom down to 1 with easeOutBack, and closing goes from 1 up to
 * ScaleFrom with easeInBack. Both tweens feed their values through ScaleUpdate, which does nothing
 * without a Camera. When the close tween ends, the frame given to SetFrame, if any, is marked done
 * and deactivated through GUIFrameMgr.
 */
using UnityEngine;
using LittleEmpire2;

using LittleEmpire2.GameLogic.UI;

public class GUIShowAnim : MonoBehaviour {
    public delegate void ScaleUpdateHandler(float size);
    public delegate void ScaleCompletedHandler();

    GUIFrame Frame = null;

    public ScaleCompletedHandler ScaleCompletedCallback = null;
    public ScaleUpdateHandler ScaleUpdateCallback = null;

    public float CloseAnimationTime = 0.1f;
    public float OpenAnimationTime = 0.2f;    

    public float ScaleFrom = 1.1f;
    float ScaleToSize = 1;    

    public float minSize = 0.9f;
    public float outBackParam = 5.0f;

    void OnEnable()
    {
        // A frame flagged to skip its show animation jumps straight to size 1; OnDisable clears
        // the flag again.
        if(null != Frame && Frame.IgnoreShowAniOnce)
        {
            if (null != GetComponent<Camera>())
            {
                GetComponent<Camera>().orthographicSize = 1;
            } 
            return;
        }

		iTween.ValueTo(gameObject,iTween.Hash("from", ScaleFrom ,"to",ScaleToSize,"time",OpenAnimationTime,"delay",0.05f,"easetype",iTween.EaseType.easeOutBack, "onupdate", "ScaleUpdate", "oncomplete", "ScaleCompleted"));
    }
    void OnDisable()
    {
        if (null != Frame)
        {
            Frame.IsCloseAniDone = false;
            Frame.IgnoreShowAniOnce = false;
        }
        if(null!=GetComponent<Camera>())
        {
            // Sets a size of 1000 while disabled; on the next enable, the show tween or the skip
            // branch sets it again.
            GetComponent<Camera>().orthographicSize = 1000;
        }        
    }
    void ScaleCompleted()
    {      
        if(null!=ScaleCompletedCallback)
            ScaleCompletedCallback();
    }
    void ScaleUpdate(float size)
    {
        if(null == GetComponent<Camera>())
        {
            return;
        }             
        // Values below ScaleToSize are the ease's dip; they are magnified by outBackParam and then
        // floored at minSize. With the defaults, 0.98 becomes 1 - 0.02 * 5 = 0.9, while 0.97 gives
        // 0.85 and is clamped to 0.9.
        if (size < ScaleToSize)
        {			            			
            float delta = ScaleToSize - size;
            delta *= outBackParam;
            size = ScaleToSize - delta;
            if (size < minSize)
            {                
                size = minSize;                
            }         
		}		
    
        GetComponent<Camera>().orthographicSize = size;
        if (ScaleUpdateCallback != null)
        {
            ScaleUpdateCallback(size);
        }
    }
    
    public void SetFrame(GUIFrame frm)
    {
        Frame = frm;
    }

    public void PlayCloseAni()
    {      
		//收缩
		iTween.ValueTo(gameObject,iTween.Hash("from", ScaleToSize ,"to",ScaleFrom,"time",CloseAnimationTime,"easetype",iTween.EaseType.easeInBack, "onupdate", "ScaleUpdate", "oncomplete", "OnCloseFinished"));
    }

    public float GetCameraStartSize()
    {
        return ScaleFrom;
    }

    void OnCloseFinished()
    {
        if (null != Frame)
        {
            Frame.IsCloseAniDone = true;
            App.Game.GUIFrameMgr.DeActive(Frame.ID, false);
        }
        
    }


	void Awake()
	{
		// ScaleToSize is not copied, so the open tween always ends at 1.
		XDataGUIShowAnim data = GetComponent<XDataGUIShowAnim>();
		if (data != null)
		{
			enabled = data.enabled;
			CloseAnimationTime = data.CloseAnimationTime;
			OpenAnimationTime = data.OpenAnimationTime;
			ScaleFrom = data.ScaleFrom;
			minSize = data.minSize;
			outBackParam = data.outBackParam;
		}
	}
}
