/*
 * Holds path transforms, a look target, speed and other tunables, an AnimationCurve and scene
 * references, and binds with CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataPathController : MonoBehaviour
{
    public Transform[] movePath;
    public Transform[] lookPath;
    public GameObject lookTarget;
    public float moveSpeed;
    public float percentage;
    public bool start;

    /// <summary>
    /// The default curve is 0 at 0.26, peaks at 1 at 0.31 and returns to 0 at 0.36; the Inspector
    /// can override it.
    /// </summary>
    public AnimationCurve curve = new AnimationCurve(
            new Keyframe(0.26f, 0), new Keyframe(0.31f, 1), new Keyframe(0.36f, 0));
    public UIPanel logoPanel;
    public GameObject mainCamera;
    public float num = 2;
    public GameObject CityHandler;
    public float delayStart = -1;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}
