/*
 * Moves this object along an iTween path while it faces a point on a second path, as a camera
 * fly-through. Awake copies every setting from an XDataPathController on the same object when one
 * is present. After delayStart seconds, Update advances percentage by moveSpeed per second and
 * fades logoPanel by the curve. It asks CGCityHandler once to show the skip button. When
 * percentage passes 1, the flight ends; for an object named CGCamera, mainCamera takes over the
 * rotation and BuildingState is notified.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Camera;




public class PathController : MonoBehaviour {
	
	public Transform[] movePath;
	public Transform[] lookPath;
	public GameObject lookTarget;
	public float moveSpeed;
	public float percentage;
	public float num = 2f;
	public bool start;
	public float delayStart = -1;
	public UIPanel logoPanel;

	public AnimationCurve curve= new AnimationCurve(new Keyframe(0.26f, 0.0f),
	                                                new Keyframe(0.31f, 1.0f),
	                                                new Keyframe(0.36f, 0.0f));

	public GameObject mainCamera;

	public GameObject CityHandler;

	private bool shownLogo = false;
	private float logoStartTime = 0.0f;

	private bool skipVisible = false;

	void Update() {
		if (!start) {
			delayStart-=Time.deltaTime;
			if (delayStart<0) {
				start=true;
			}
		}
		if (start && movePath.Length > 0 && lookPath.Length > 0) {
			
			// The exact comparison works because percentage is set to exactly 1 at the end, which
			// stops all later updates.
			if (percentage != 1) {
				
				iTween.PutOnPath(gameObject, movePath, percentage);
				if (lookTarget != null)
					lookTarget.transform.position = iTween.PointOnPath(lookPath, Mathf.Min(1,percentage*num));
				transform.LookAt(iTween.PointOnPath(lookPath, Mathf.Min(1,percentage*num)));
				percentage += moveSpeed* Time.deltaTime;

				if (logoPanel != null) {

					float alpha = Mathf.Clamp01(curve.Evaluate(percentage));
					logoPanel.alpha = alpha;
					// Alpha peaks at percentage 0.31. The skip button is requested the first time
					// alpha exceeds 0.6, and skipVisible stops it being requested again.
					if(!skipVisible && alpha > 0.6f && alpha <= 1.0f) {
						skipVisible = true;
						CityHandler.GetComponent<CGCityHandler>().SetShowSkip(true);
					}

				}

				if (percentage > 1) {
					percentage=1;

					if(gameObject.name == "CGCamera") {
						if(mainCamera != null) {
							mainCamera.transform.rotation = transform.rotation;
						}
						(App.Game.GameStateMgr.ActiveState as BuildingState).OnCgOver();
					}

				}
			}
		}
	}
	
	

	void OnDrawGizmos() {
		iTween.DrawPath(movePath, Color.magenta);
		iTween.DrawPath(lookPath, Color.cyan);
		Gizmos.color = Color.black;
		if (lookTarget != null) {
			Gizmos.DrawLine(transform.position, lookTarget.transform.position);
		}
	}

	void Awake() {
		XDataPathController conf = GetComponent<XDataPathController>();
		if(conf!=null)
		{
			enabled=conf.enabled;
			movePath=conf.movePath;
			lookPath=conf.lookPath;
			lookTarget=conf.lookTarget;
			moveSpeed=conf.moveSpeed;
			percentage=conf.percentage;
			num=conf.num;
			start=conf.start;
			delayStart=conf.delayStart;
			logoPanel=conf.logoPanel;
			curve=conf.curve;
			mainCamera=conf.mainCamera;
			CityHandler=conf.CityHandler;
		}
	}
}
