/*
 * Drives a showcase camera that, once a transfer starts, slides along one iTween path while aiming
 * at points on a second path, and fits its viewport to a region marked by two transforms seen
 * through the UI camera. Enabling the component saves the scene's fog and lightmap settings and
 * replaces them, and disabling writes the saved values back, so the two must stay paired.
 * StartTransfer snapshots the camera pose, field of view and hero rotation. Update then advances
 * percentage from 0 to 1 each frame, and ResetCamera restores the snapshot and rewinds. Viewport
 * refits run whenever the UI camera's GUIShowAnim reports a scale change.
 */
using UnityEngine;


public class HeroCameraController : MonoBehaviour {
	
	public GameObject GameCamera;
	
	public Transform[] movePath;
	
	public Transform[] lookPath;
	
	public GameObject[] prioRendererObj;
	
	public GameObject lookTarget;
	
	public float moveSpeed;
	
	public Transform marginLeftTop;
	
	public Transform marginRightBottom;
	
	public Transform sceneObj;
	
	public Camera uiCamera;
	
	public GameObject heroRoot;
	
	public GUISkin skin;
	
	public GameObject lowLight;
	
	public GameObject highLight;
	
	public float num = 2;
	
    /// <summary>
    /// Snapshot written by StartTransfer and read back by ResetCamera and Update; it only holds
    /// meaningful values while transfered is true.
    /// </summary>
    private Vector3 orginPosition;
	
	private Quaternion orginRotation;
	
	private Vector3 heroOriginRotation;
	
	private float orginViewSize;
	
	private bool transfered;
	
	/// <summary>
	/// Path position from 0 to 1; Update clamps it to exactly 1 at the end, so its `!= 1` test
	/// stops further motion.
	/// </summary>
	private float percentage;
	
	/// <summary>
	/// Scene fog and lightmap values captured in OnEnable and written back in OnDisable.
	/// </summary>
	private bool originFog;

	private Color orginFogColor;

	private float orginLinerFogStart;

	private float orginLinerFogEnd;

	private LightmapData[] orginLightmaps;
	
	void OnEnable()
	{
		// The GUIShowAnim is added on demand so the subscription below always has a target;
		// OnDisable removes the same handler, so enable/disable cycles do not stack handlers.
		GUIShowAnim scaler = uiCamera.GetComponent<GUIShowAnim>();
		
		if(scaler == null)
		{
			scaler = uiCamera.gameObject.AddComponent<GUIShowAnim>();
		}
		
		scaler.ScaleUpdateCallback += OnScaleUpdate;

		originFog = RenderSettings.fog;

		orginFogColor = RenderSettings.fogColor;

		orginLinerFogStart = RenderSettings.fogStartDistance;

		orginLinerFogEnd = RenderSettings.fogEndDistance;

		orginLightmaps = LightmapSettings.lightmaps;

		RenderSettings.fog = true;

		RenderSettings.fogStartDistance = 8;

		RenderSettings.fogEndDistance = 20;
		
		RenderSettings.fogColor = new Color(0.101960786f,0.13333334f,0.25882354f,1f);

		LightmapSettings.lightmaps = null;
	}
	
	void OnDisable()
	{
		// uiCamera may already be gone during teardown, hence the null checks before
		// unsubscribing.
		if(uiCamera != null)
		{
			GUIShowAnim scaler = uiCamera.GetComponent<GUIShowAnim>();
			if(scaler != null)
			{
				scaler.ScaleUpdateCallback -= OnScaleUpdate;
			}
		}
		RenderSettings.fog = originFog;

		RenderSettings.fogColor = orginFogColor;

		RenderSettings.fogStartDistance = orginLinerFogStart;
		
		RenderSettings.fogEndDistance =orginLinerFogEnd;

		LightmapSettings.lightmaps = orginLightmaps;
	}
	
	void OnScaleUpdate(float size)
	{
		UpdateCameraViewport();
	}
	
	public bool Transfered
	{
		get
		{
			return transfered;
		}
	}
	
	
	/// <summary>
	/// Switches between the two light rigs and sets a matching ambient colour; both lowLight and
	/// highLight must be assigned.
	/// </summary>
	public void UpdateSetting(bool isHighQulity)
	{
		if(isHighQulity)
		{
			
			lowLight.SetActive(false);
			
			highLight.SetActive(true);
			
			RenderSettings.ambientLight = new Color(0.48235294f,0.48235294f,0.67058825f,1f);
		}
		else
		{
			lowLight.SetActive(true);
			
			highLight.SetActive(false);
			
			RenderSettings.ambientLight = new Color(0.62352943f,0.62352943f,0.62352943f,1f);
		}
	}
	
	
	private void UpdateCameraViewport()
	{
		// Converts both margin markers to UI screen pixels and divides by the screen size to get a
		// normalized rect anchored at the bottom-left corner. Example: on 1000x500, leftTop
		// (100,400) and rightBottom (700,100) give x 0.1, y 0.2, width 0.6, height 0.6.
		Vector3 leftTop = uiCamera.WorldToScreenPoint(marginLeftTop.transform.position);
		Vector3 rightBottom = uiCamera.WorldToScreenPoint(marginRightBottom.transform.position);
		
		float x = leftTop.x / Screen.width;
		float width = (rightBottom.x - leftTop.x) / Screen.width;
		
		float y = rightBottom.y / Screen.height;
		float height = (leftTop.y - rightBottom.y) / Screen.height;
		
		// A rect under 1% of the screen on either axis, including inverted markers, is ignored and
		// the previous rect stays.
		if(width < 0.01f || height < 0.01f)
		{
			return;
		}
		
		GameCamera.GetComponent<Camera>().rect = new Rect(x, y, width, height);
	}
	
	public void ResetCamera()
	{
		// Only undoes a transfer that actually started, so calling it twice or before
		// StartTransfer leaves the camera untouched.
		if(transfered)
		{
			GameCamera.transform.position = orginPosition;
			GameCamera.transform.rotation = orginRotation;
			GameCamera.GetComponent<Camera>().fieldOfView = orginViewSize;
			heroRoot.transform.rotation = Quaternion.Euler(heroOriginRotation);
			percentage = 0;
			transfered = false;
		}
	}
	
	public void StartTransfer()
	{
		// Keeps the first snapshot if called again mid-transfer, so ResetCamera returns to the
		// true starting pose.
		if(!transfered)
		{
			orginPosition = GameCamera.transform.position;
			orginRotation = GameCamera.transform.rotation;
			orginViewSize = GameCamera.GetComponent<Camera>().fieldOfView;
			heroOriginRotation = heroRoot.transform.rotation.eulerAngles;
			transfered = true;
		}
	}
	
	
	void Update () {
		if(movePath.Length == 0 || lookPath.Length == 0 || !transfered)
		{
			return;
		}
		if(percentage != 1)
		{
			iTween.PutOnPath(GameCamera.gameObject, movePath, percentage);
			GameCamera.transform.LookAt(iTween.PointOnPath(lookPath, percentage));		
			if(lookTarget != null)
			{
				// lookTarget runs ahead on the look path by the factor num, capped at 1; with num
				// 2 it reaches the end when percentage is 0.5.
				lookTarget.transform.position = iTween.PointOnPath(lookPath, Mathf.Min(1,percentage * num));
			}
			percentage += moveSpeed * Time.deltaTime;
			
			

			// Set after the increment but before the clamp, so the last frame can widen the view
			// slightly past 10 degrees over the original.
			GameCamera.GetComponent<Camera>().fieldOfView = orginViewSize + 10f * percentage;
			
			if(percentage > 1)
			{
				percentage = 1;
			}
		}
	}

	private void Awake()
	{
		// When an XDataHeroCameraController is present, its values override the inspector ones
		// before OnEnable runs, including whether this component starts enabled.
		XDataHeroCameraController data = GetComponent<XDataHeroCameraController>();
		if(data != null)
		{
			this.enabled = data.enabled;
			this.GameCamera = data.GameCamera;
			this.movePath = data.movePath;
			this.lookPath = data.lookPath;
			this.prioRendererObj = data.prioRendererObj;
			this.lookTarget = data.lookTarget;
			this.moveSpeed = data.moveSpeed;
			this.marginLeftTop = data.marginLeftTop;
			this.marginRightBottom = data.marginRightBottom;
			this.sceneObj = data.sceneObj;
			this.uiCamera = data.uiCamera;
			this.heroRoot = data.heroRoot;
			this.skin = data.skin;
			this.lowLight = data.lowLight;
			this.highLight = data.highLight;
			this.num = data.num;
		}
	}
}
