/*
 * Holds three UISprite references, AniProgress, BackGroundBar and Progress, and binds itself with
 * CodeUpdateManager on Awake.
 */
using UnityEngine;

public class XDataHPProgressHelper : MonoBehaviour
{
    public UISprite AniProgress;
    public UISprite BackGroundBar;
    public UISprite Progress;	
	// Use this for initialization
	void Awake () {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
	}
	
	void Start () {
	
	}
}
