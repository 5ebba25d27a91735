/*
 * When OnFinished is called, deactivates the GUI frame whose id is FrmId through
 * GUIFrameMgr.DeActive, so FrmId has to be set before then.
 */
using UnityEngine;

public class MessageBoxCloseAnim : MonoBehaviour
{
    private float AnimationTime = 0.2f;
    public GameObject Root;
    public int FrmId;
    private float HalfAnimationTime = 0.1f;
    private UIPanel P;
    private Vector3 Scale = new Vector3(1f, 1f, 1f);
    private float T;

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }

    private void OnFinished()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive(FrmId, false);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
