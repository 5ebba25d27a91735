/*
 * Holds camera, path, margin, scene and light references plus a move speed, and binds with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHeroCameraController : MonoBehaviour
{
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
    public float num = 2;


    public GUISkin skin;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }

    /// <summary>
    /// Still serialized though declared after the methods; the Inspector shows fields in
    /// declaration order, so these come last.
    /// </summary>
    public GameObject lowLight;
    public GameObject highLight;
}
