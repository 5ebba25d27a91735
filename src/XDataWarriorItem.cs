/*
 * Holds references for a warrior cell: background and icon objects, name and number objects, a
 * star object and its parent, a dead mask, two progress bar views and a friend mark. Awake
 * registers with the CodeUpdateManager singleton.
 */
using UnityEngine;

public class XDataWarriorItem : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject BackGround;
    public UnityEngine.GameObject BackTex;
    public UnityEngine.GameObject WarriorIcon;
    public UISprite IconDecoration;
    public UnityEngine.GameObject NameLabel;
    public UnityEngine.GameObject NumberLabel;
    public UnityEngine.GameObject Star;
    public UnityEngine.GameObject StarParent;
    public UnityEngine.GameObject DeadMask;
    /// <summary>
    /// hpProgress and energyProgress are separate XDataProgressBarView references, each assigned in
    /// the Inspector.
    /// </summary>
    public XDataProgressBarView hpProgress;
    public XDataProgressBarView energyProgress;
    public UnityEngine.GameObject FriendMark;
    public UISprite StarSprite;
}
