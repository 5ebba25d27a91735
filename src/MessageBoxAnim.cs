/*
 * When it wakes, takes its enabled state and its Frm reference from an XDataMessageBoxAnim
 * component on the same GameObject, if one is present.
 */
using UnityEngine;

public class MessageBoxAnim : MonoBehaviour
{
    private float AnimationTime = 0.2f;
    public GameObject Frm;
    private float HalfAnimationTime = 0.1f;
    private UIPanel P;
    private Vector3 Scale = new Vector3(1f, 1f, 1f);
    private float T;

    private void Awake()
    {
        XDataMessageBoxAnim data = (XDataMessageBoxAnim) base.gameObject.GetComponent(typeof(XDataMessageBoxAnim));
        if (data != null)
        {
            this.enabled = data.enabled;
            this.Frm = data.Frm;
        }
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
