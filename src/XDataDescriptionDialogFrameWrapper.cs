/*
 * Holds the camera, close button, two background sprites and the title and text labels of a
 * description dialog, and binds the dialog's GameObject to CodeUpdateManager by class name during
 * Awake.
 */
using UnityEngine;

public class XDataDescriptionDialogFrameWrapper : MonoBehaviour 
{
    public GameObject GOCamera;
    public GameObject GOClose;
    public UISprite SpriteBg1;
    public UISprite SpriteBg2;
    public UILabel LabelText;
    public UILabel LabelTitle;
    void Awake()
    {
        string frameName = GetType().Name;
    	SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	// Use this for initialization
	void Start () 
    {
	}
	
}
