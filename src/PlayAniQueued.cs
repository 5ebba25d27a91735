/*
 * Sets a named animator trigger once after a delay, then removes this component; if there is no
 * Animator it just removes itself.
 */
using UnityEngine;
using config;

public class PlayAniQueued : MonoBehaviour {

	private string animationName;
	private float delayTime;
	
	public void Launch(string aniName, float delay)
	{
		animationName = aniName;
		delayTime = delay;
		Invoke("Execute", delayTime);
	}
	
	private void Execute()
	{
		Animator ani = GetComponent<Animator>();
		if(null != ani)
		{
			ani.SetTrigger(animationName);
		}
		Destroy(this);
	}
}
