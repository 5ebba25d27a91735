/*
 * Shows a stat tip panel with six numbers that slides up into view, stays for two seconds and then
 * slides back down. SetInfo stores the values. If the panel is hidden it starts showing at once.
 * Otherwise it starts hiding and sets haveToShow, so that Update shows the panel again with the
 * new values once it is fully hidden. The eShowing and eHiding states move Root a little on each
 * frame, and Invoke drives the timed close.
 */
using UnityEngine;

public class EmenyWarriorTipsFrameWrapper : MonoBehaviour {
	
	public UILabel HP;
	public UILabel Attack;
	public UILabel Defence;
	public UILabel Attack2;
	public UILabel Defence2;
	public UILabel Distance;
	public GameObject Root;
	
	/// <summary>
	/// Holds a show request made while the panel was not hidden. Update honours it on the first
	/// frame back in eHide, and it is cleared only when the panel reaches eShow.
	/// </summary>
	private bool haveToShow = false;
	private float myHp;
	private float myDef;
	private float myDef2;
	private float myAttack;
	private float myAttack2;
	private float myDis;
	private MyState eState = MyState.eHide;
	
	/// <summary>
	/// Only the y values are used, giving a 50-unit slide; at speed 1000 per second a full slide
	/// lasts 0.05 s (about 3 frames at 60 fps).
	/// </summary>
	private Vector3 endPos = new Vector3(0,-300,0);
	private Vector3 startPos = new Vector3(0,-350,0);
	private float speed = 1000;
	
	void Start () {
	}
	
	void Update () {
		if (eState == MyState.eHide) {
			if (haveToShow) {
				StartShow();
			}
		}else if (eState == MyState.eShow) {
			
		}else if (eState == MyState.eShowing) {			
			// Root moves up by deltaTime * speed from wherever it currently is, because StartShow
			// does not reset the position; the value is clamped to endPos.y when it overshoots.
			float newY = Root.transform.localPosition.y + Time.deltaTime*speed;
			if (newY > endPos.y) {
				newY = endPos.y;
				eState = MyState.eShow;
				haveToShow = false;
			}
			Root.transform.localPosition = new Vector3 (Root.transform.localPosition.x,
			                                            newY,
			                                            Root.transform.localPosition.z);
		}else if (eState == MyState.eHiding) {
			// This is the mirror of the showing branch: Root moves down and is clamped at
			// startPos.y. Reaching eHide lets a pending haveToShow trigger StartShow on the next
			// frame.
			float newY = Root.transform.localPosition.y - Time.deltaTime*speed;
			if (newY < startPos.y) {
				newY = startPos.y;
				eState = MyState.eHide;
			}
			Root.transform.localPosition = new Vector3 (Root.transform.localPosition.x,
			                                            newY,
			                                            Root.transform.localPosition.z);
		}
	}
	
	public void SetInfo(
		float hp,
		float attack,
		float attack2,
		float def,
		float def2,
		float dis=0)
	{
		myHp = hp;
		myAttack = attack;
		myDef = def;
		myAttack2 = attack2;
		myDef2 = def2;
		myDis = dis;
		// FillContent runs only in StartShow, so when the panel is not hidden the new values stay
		// hidden until the slide-down finishes and the panel shows again.
		if (eState != MyState.eHide) {
			haveToShow = true;
			CloseMySelf();
		}else {
		 	StartShow();
		}
	}
	
	
	void StartShow() {
		FillContent();
		eState = MyState.eShowing;
		// Drops any close scheduled by an earlier show, so every show gets a full 2-second visible
		// time before CloseMySelf runs.
		CancelInvoke();
		Invoke("CloseMySelf", 2);
	}
	
	void CloseMySelf() {
		eState = MyState.eHiding;			
	}
	
	void FillContent() {
		HP.text = myHp.ToString();
		Defence.text = myDef.ToString();
		Attack.text = myAttack.ToString();
		Defence2.text = myDef2.ToString();
		Attack2.text = myAttack2.ToString();
		Distance.text = myDis.ToString();
	}
	
	void Awake()
	{
		// When an XData companion component is present, its enabled flag and widget references
		// replace the serialized ones before Start or Update run.
		XDataEmenyWarriorTipsFrameWrapper data = gameObject.GetComponent<XDataEmenyWarriorTipsFrameWrapper>();
		if (data != null)
		{
			enabled = data.enabled;
			HP = data.HP;
			Attack = data.Attack;
			Defence = data.Defence;
			Attack2 = data.Attack2;
			Defence2 = data.Defence2;
			Distance = data.Distance;
			Root = data.Root;
		}
		
	}
	
	enum MyState
	{
		eHide = 0,
	    eShow = 1,
		eShowing = 2,
		eHiding = 3,
	}
}
