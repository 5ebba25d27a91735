/*
 * Holds six buttons and a panel for a staggered entrance animation driven by iTween. Begin records
 * each button's resting position, lowers it by Offset, sets start times and fades Panel in.
 * BeginValueTo(i) then tweens button i from its lowered y back to the recorded one. Progress and
 * completion arrive as named messages, so each button has its own OnUpdateN and OnCloseFinishedN
 * pair, looked up through GetBtn. Begin must run before BeginValueTo, because the tween reads the
 * Pos and OriPos values that Begin fills.
 */
using UnityEngine;
using LittleEmpire2;

public class BuildingMenuSelectAnimiTweenClose : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3;
    public GameObject Btn4;
    public GameObject Btn5;
    public GameObject Btn6;

    public UIPanel Panel;
    /// <summary>
    /// Stagger timer, reset to zero by Begin.
    /// </summary>
    private float T;

    private Vector3[] Pos = new Vector3[6];
    private Vector3[] OriPos = new Vector3[6];
    private float[] BeginTime = new float[6];
    private float PosDeltaFactor = 1.1f;

    /// <summary>
    /// Set for each button when BeginValueTo starts its tween.
    /// </summary>
    private bool[] done = new bool[6];

    private float Offset = 113f;
    /// <summary>
    /// Seconds per tween, used for both the panel fade and each button's rise.
    /// </summary>
    private float Delta = 0.3f;

    void Begin()
    {
        for (int i = 0; i < 6; i++)
        {

            // Start times step by 0.2, so button 5 is due at 1.0.
            BeginTime[i] = i * 0.2f;
            T = 0.0f;

            // OriPos is read from the current transform, so calling Begin twice without restoring
            // positions would record the lowered positions as home.
            OriPos[i] = GetBtn(i).transform.localPosition;
            Pos[i] = OriPos[i];
            Pos[i].y -= Offset;
            GetBtn(i).transform.localPosition = Pos[i];
            done[i] = false;
        }

        // The panel starts fully transparent, and iTween raises its alpha to 1 through
        // OnUpdateAlpha.
        Panel.alpha = 0f;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                "onupdate", "OnUpdateAlpha", "oncomplete", "OnCloseFinishedAlpha"));
    }


    /// <summary>
    /// Marks button i as started and launches its rise. An index outside 0 to 5 matches no case, so
    /// nothing starts.
    /// </summary>
    private void BeginValueTo(int i)
    {

        done[i] = true;
        switch (i)
        {
            case 0:
                // easeOutBack carries the button past OriPos before it settles; OnCloseFinished0
                // then pins it to the exact recorded value.
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[0].y, "to", OriPos[0].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate0", "oncomplete", "OnCloseFinished0"));

                break;
            case 1:
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[1].y, "to", OriPos[1].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate1", "oncomplete", "OnCloseFinished1"));

                break;
            case 2:
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[2].y, "to", OriPos[2].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate2", "oncomplete", "OnCloseFinished2"));

                break;
            case 3:
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[3].y, "to", OriPos[3].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate3", "oncomplete", "OnCloseFinished3"));

                break;
            case 4:
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[4].y, "to", OriPos[4].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate4", "oncomplete", "OnCloseFinished4"));

                break;
            case 5:
                iTween.ValueTo(gameObject, iTween.Hash("from", Pos[5].y, "to", OriPos[5].y, "time", Delta, "easetype", iTween.EaseType.easeOutBack,
                        "onupdate", "OnUpdate5", "oncomplete", "OnCloseFinished5"));

                break;


        }


    }



    /// <summary>
    /// Each OnCloseFinishedN snaps its button to OriPos, removing any offset left by the final
    /// tween step.
    /// </summary>
    private void OnCloseFinished0()
    {
        GetBtn(0).transform.localPosition = OriPos[0];
    }

    private void OnCloseFinished1()
    {
        GetBtn(1).transform.localPosition = OriPos[1];
    }

    private void OnCloseFinished2()
    {
        GetBtn(2).transform.localPosition = OriPos[2];
    }

    private void OnCloseFinished3()
    {
        GetBtn(3).transform.localPosition = OriPos[3];
    }

    private void OnCloseFinished4()
    {
        GetBtn(4).transform.localPosition = OriPos[4];
    }

    private void OnCloseFinished5()
    {
        GetBtn(5).transform.localPosition = OriPos[5];
    }

    private void OnUpdateAlpha(float A)
    {
        Panel.alpha = A;
    }

    /// <summary>
    /// Only y changes; x and z come from the position recorded in Begin.
    /// </summary>
    private void OnUpdate0(float P)
    {
        Pos[0].y = P;
        GetBtn(0).transform.localPosition = Pos[0];
    }

    private void OnUpdate1(float P)
    {
        Pos[1].y = P;
        GetBtn(1).transform.localPosition = Pos[1];
    }

    private void OnUpdate2(float P)
    {
        Pos[2].y = P;
        GetBtn(2).transform.localPosition = Pos[2];
    }

    private void OnUpdate3(float P)
    {
        Pos[3].y = P;
        GetBtn(3).transform.localPosition = Pos[3];
    }

    private void OnUpdate4(float P)
    {
        Pos[4].y = P;
        GetBtn(4).transform.localPosition = Pos[4];
    }

    private void OnUpdate5(float P)
    {
        Pos[5].y = P;
        GetBtn(5).transform.localPosition = Pos[5];
    }

    /// <summary>
    /// Indexes 0 to 5 map to Btn1 to Btn6; other indexes return null.
    /// </summary>
    private GameObject GetBtn(int i)
    {
        GameObject go = null;
        switch (i)
        {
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
        }

        return go;
    }

    void OnDisable()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Applies the alpha to each UISprite below button i while keeping its color channels, and logs
    /// each call.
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
}
