/*
 * Slides Btn up into place whenever the component is enabled, after a random delay of up to half a
 * second, timed by App.Clock. OnDisable puts it back, so the next enable records the true resting
 * position.
 */
using UnityEngine;
using LittleEmpire2;

public class BtnAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
    public GameObject Btn;

    private Vector3 Pos;
    private Vector3 OriPos;

    private float T;
    private float BeginTime;

    void OnEnable()
    {
        BeginTime = Random.Range(0, 0.5f);
        T = 0;

        OriPos = Btn.transform.localPosition;
        Pos = OriPos;
        Pos.y -= 100;
        Btn.transform.localPosition = Pos;
    }
    void OnDisable()
    {
        Btn.transform.localPosition = OriPos;
    }
    // Update is called once per frame
    void Update()
    {
        T += App.Clock.DeltaTimeSec;
        if (T < BeginTime)
        {
            return;
        }

        // Rising 100 units at 200 per second takes about 0.5 s. The last step passes the target,
        // so the button is snapped to OriPos.
        if (Pos.y > OriPos.y)
        {
            Btn.transform.localPosition = OriPos;
        }
        else
        {
            Pos.y += App.Clock.DeltaTimeSec * 200;
            Btn.transform.localPosition = Pos;
        }
    }
}
