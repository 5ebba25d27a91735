/*
 * Plays a staggered entrance for eight menu buttons under a fading panel. OnEnable records each
 * button's resting position, drops it by Offset and starts an iTween fade of Panel from 0 to 1.
 * Update then starts each button's rise through BeginValueTo once the shared timer T reaches that
 * button's start time. iTween reports progress by message name, so each button has its own
 * OnUpdateN and OnCloseFinishedN pair, and GetBtn maps the index to its field. OnDisable restores
 * positions and full alpha, so the next enable starts from the resting layout.
 */
using UnityEngine;
using LittleEmpire2;

public class BuildingMenuSelectAnimiTween : MonoBehaviour
{
	private const int BtnCount = 8;

	// Use this for initialization
	void Start ()
	{
		
	}

	public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    public GameObject Btn6;
    public GameObject Btn7;
    public GameObject Btn8;
    public UIPanel Panel;
	/// <summary>
	/// Shared stagger timer for all buttons, reset to zero on every enable.
	/// </summary>
	private float T;
	
	private Vector3[] Pos	= new Vector3[8];
	private Vector3[] OriPos = new Vector3[8];
	private float[] BeginTime = new float[8];
	private float PosDeltaFactor = 1.1f;
	
	/// <summary>
	/// Marks buttons whose rise has started, so Update launches each tween only once per enable.
	/// </summary>
	private bool[] done = new bool[8];
	
    /// <summary>
    /// Distance in local units that each button starts below its resting position.
    /// </summary>
    private float Offset = 113.0f;
    private float Delta = 0.15f;

	void OnEnable ()
	{
		for (int i=0; i<8; i++) {
		
			// Start times step by 0.15: button 0 is due at 0 and button 7 at 1.05 in timer units.
			BeginTime [i] = i * 0.15f;
			T = 0.0f;
	
			// Positions are read from the live transforms here, so the buttons must be at rest
			// when the component is enabled. OnDisable ensures this after an earlier run.
			OriPos [i] = GetBtn (i).transform.localPosition;
			Pos [i] = OriPos [i];
			Pos [i].y -= Offset;
			GetBtn (i).transform.localPosition = Pos [i];
			done [i] = false;
		}
	
		Panel.alpha = 0f;
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 1, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
				"onupdate", "OnUpdateAlpha", "oncomplete", "OnCloseFinishedAlpha"));
	}
	
	
	private void BeginValueTo (int i)
	{
	
		done [i] = true;
		switch (i) {
		// The cases differ only in index and callback names, which iTween takes as strings.
		// easeOutBack carries the button past OriPos before it settles.
		case 0:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [0].y, "to", OriPos [0].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate0", "oncomplete", "OnCloseFinished0"));
		
			break;
		case 1:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [1].y, "to", OriPos [1].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate1", "oncomplete", "OnCloseFinished1"));
		
			break;
		case 2:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [2].y, "to", OriPos [2].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate2", "oncomplete", "OnCloseFinished2"));
		
			break;
		case 3:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [3].y, "to", OriPos [3].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate3", "oncomplete", "OnCloseFinished3"));
		
			break;
		case 4:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [4].y, "to", OriPos [4].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate4", "oncomplete", "OnCloseFinished4"));
		
			break;
		case 5:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [5].y, "to", OriPos [5].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate5", "oncomplete", "OnCloseFinished5"));
		
			break;
		case 6:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [6].y, "to", OriPos [6].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate6", "oncomplete", "OnCloseFinished6"));
		
			break;
		case 7:
			iTween.ValueTo (gameObject, iTween.Hash ("from", Pos [7].y, "to", OriPos [7].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
					"onupdate", "OnUpdate7", "oncomplete", "OnCloseFinished7"));
		
			break;
		
		}
		
		
	}

	/// <summary>
	/// Runs when button 0's tween ends and pins the button to its exact recorded position. The
	/// other seven follow the same pattern.
	/// </summary>
	private void OnCloseFinished0 ()
	{
		GetBtn (0).transform.localPosition = OriPos [0];
	}
	
	private void OnCloseFinished1 ()
	{
		GetBtn (1).transform.localPosition = OriPos [1];
	}
	
	private void OnCloseFinished2 ()
	{
		GetBtn (2).transform.localPosition = OriPos [2];
	}
	
	private void OnCloseFinished3 ()
	{
		GetBtn (3).transform.localPosition = OriPos [3];
	}
	
	private void OnCloseFinished4 ()
	{
		GetBtn (4).transform.localPosition = OriPos [4];
	}
	
	private void OnCloseFinished5 ()
	{
		GetBtn (5).transform.localPosition = OriPos [5];
	}
	
	private void OnCloseFinished6 ()
	{
		GetBtn (6).transform.localPosition = OriPos [6];
	}
	
	private void OnCloseFinished7 ()
	{
		GetBtn (7).transform.localPosition = OriPos [7];
	}

    private void OnUpdateAlpha(float A)
    {
        Panel.alpha = A;
    }
	
	/// <summary>
	/// Receives each interpolated y from button 0's tween and keeps Pos in step, so x and z stay at
	/// their recorded values.
	/// </summary>
	private void OnUpdate0 (float P)
	{
		Pos [0].y = P;
		GetBtn (0).transform.localPosition = Pos [0];
	}
	
	private void OnUpdate1 (float P)
	{
		Pos [1].y = P;
		GetBtn (1).transform.localPosition = Pos [1];
	}
	
	private void OnUpdate2 (float P)
	{
		Pos [2].y = P;
		GetBtn (2).transform.localPosition = Pos [2];
	}
	
	private void OnUpdate3 (float P)
	{
		Pos [3].y = P;
		GetBtn (3).transform.localPosition = Pos [3];
	}
	
	private void OnUpdate4 (float P)
	{
		Pos [4].y = P;
		GetBtn (4).transform.localPosition = Pos [4];
	}
	
	private void OnUpdate5 (float P)
	{
		Pos [5].y = P;
		GetBtn (5).transform.localPosition = Pos [5];
	}
	
	private void OnUpdate6 (float P)
	{
		Pos [6].y = P;
		GetBtn (6).transform.localPosition = Pos [6];
	}
	
	private void OnUpdate7 (float P)
	{
		Pos [7].y = P;
		GetBtn (7).transform.localPosition = Pos [7];
	}
	
	/// <summary>
	/// Indexes 0 to 7 map to Btn1 to Btn8; any other index returns null.
	/// </summary>
	private GameObject GetBtn (int i)
	{
	
		GameObject go = null;
		switch (i) {
		case 0:
			go = Btn1;
			break;
		case 1:
			go = Btn2;
			break;
		case 2:
			go = Btn3;
			break;
		case 3:
			go = Btn4;
			break;
		case 4:
			go = Btn5;
			break;
		case 5:
			go = Btn6;
			break;
		case 6:
			go = Btn7;
			break;
		case 7:
			go = Btn8;
			break;
    	}
    
		return go;
	}
	
	void OnDisable ()
	{

        // Without this restore, a disable during the animation would leave buttons lowered, and
        // the next OnEnable would record that lowered spot as home.
        for (int i = 0; i < 8; i++)
        {
            GetBtn(i).transform.localPosition = OriPos[i];
        }
	    Panel.alpha = 1f;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
        for (int i = 0; i < 8; i++)
        {
            if (done[i])
                continue;

            // T is advanced inside the loop, once for each button still waiting. With seven
            // buttons pending it gains seven frame deltas per frame, so later buttons start sooner
            // than their BeginTime read as seconds.
            T += App.Clock.DeltaTimeSec;
            if (T < BeginTime[i])
            {
                continue;
            }

            BeginValueTo(i);
        }
	}

    /// <summary>
    /// Sets the alpha of every UISprite under button i, keeping each color's RGB, and logs the
    /// change.
    /// </summary>
    private void ChangeButtonAlpha(int i, float alpha)
    {
        UISprite[] sprites = GetBtn(i).GetComponentsInChildren<UISprite>();
        Logger.Log("Change alpha [" + i + "] to: " + alpha);
        foreach (UISprite item in sprites)
        {
            Color color = item.color;
            color.a = alpha;
            item.color = color;
        }
    }
	void Awake()
	{
		// Awake runs before OnEnable, so the buttons and panel copied from
		// XDataBuildingMenuSelectAnimiTween are in place when positions are captured.
		XDataBuildingMenuSelectAnimiTween data = GetComponent<XDataBuildingMenuSelectAnimiTween>();
		if (data != null)
		{
			enabled = data.enabled;
			Btn1 = data.Btn1;
			Btn2 = data.Btn2;
			Btn3 = data.Btn3;
			Btn4 = data.Btn4;
			Btn5 = data.Btn5;
			Btn6 = data.Btn6;
			Btn7 = data.Btn7;
			Btn8 = data.Btn8;
			Panel = data.Panel;
		}
	}
}
