/*
 * Replays a scale-in each time the object is enabled. Over scaleTotalTime (0.2 s), Update samples
 * its own TweenScale's curve on 0..1 and writes the result to local X and Y scale.
 */
using UnityEngine;

public class TweenScaleOnEnable : MonoBehaviour 
{
	
	private TweenScale tween;
	private float scaleTotalTime = 0.2f;
	private float curveSampleLength;
	private float time;
	private bool isTweening;
	
	// Use this for initialization
	void Start () {
		tween = GetComponent< TweenScale >();
		curveSampleLength = 1.0f / scaleTotalTime;
	}
	
	void OnEnable()
	{
		StartTween();
	}
	
	void StartTween()
	{
		isTweening = true;
		time = 0;
	}
	
	void Update()
	{
		if(isTweening == true)
		{
			if(time > scaleTotalTime)
			{
				time = scaleTotalTime;
				isTweening=false;
			}
			// Time is clamped first, so the final frame reads the end of the curve; at 0.1 s it
			// reads 0.1 * 5 = 0.5.
			float toX = tween.animationCurve.Evaluate(time * curveSampleLength);
			float toY = tween.animationCurve.Evaluate(time * curveSampleLength);
			transform.localScale = new Vector3(toX,toY,1.0f);
			time += Time.deltaTime;
		}
	}
}
