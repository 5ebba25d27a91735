/*
 * Holds a box sprite, a transform, a camera and a message label for an adventure reward popup, and
 * registers its GameObject with the CodeUpdateManager singleton on Awake.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventureAutoPopRewardFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UISprite BoxIcon;
    public Transform FlyingStarTrans;
    public Camera ChestCamera;
    public UILabel MessageLabel;
}
