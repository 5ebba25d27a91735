/*
 * Slides Frm up 100 units into its resting place at 200 units per second each time the component
 * is enabled, with no start delay. It restores that place on disable.
 */
using UnityEngine;
using LittleEmpire2;

public class BuildingListAnim : MonoBehaviour {

    public GameObject Frm;

    private Vector3 Pos;
    private Vector3 OriPos;

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        OriPos = Frm.transform.localPosition;
        Pos = OriPos;
        Pos.y -= 100;
        Frm.transform.localPosition = Pos;
    }
    void OnDisable()
    {
        Frm.transform.localPosition = OriPos;
    }
    // Update is called once per frame
    void Update()
    {
        if (Pos.y > OriPos.y)
        {
            Frm.transform.localPosition = OriPos;
        }
        else
        {
            Pos.y += App.Clock.DeltaTimeSec * 200;
            Frm.transform.localPosition = Pos;
        }
    }

    /// <summary>
    /// Awake runs before OnEnable, so Frm and the enabled state copied from XDataBuildingListAnim
    /// are in place before the position is captured.
    /// </summary>
    void Awake()
    {
        XDataBuildingListAnim data = GetComponent<XDataBuildingListAnim>();
        if (data != null)
        {
            enabled = data.enabled;
            Frm = data.Frm;
        }
    }
}
