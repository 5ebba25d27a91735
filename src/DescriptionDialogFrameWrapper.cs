/// <summary>
/// Shows a description dialog. Awake copies the camera, close button, background and label
/// references from a sibling XData component. ShowDescription copies the title and body text held
/// by the DescriptionDialogFrame singleton into the two labels.
/// </summary>
public class DescriptionDialogFrameWrapper : UnityEngine.MonoBehaviour
{
    public  UnityEngine.GameObject          GOCamera;
    public  UnityEngine.GameObject          GOClose;
    public  UISprite                SpriteBg1;
    public  UISprite                SpriteBg2;
    public  UILabel                 LabelText;
    public  UILabel                 LabelTitle;

	void Start()
	{
	}

	void Update()
	{
	}
	
	protected void ShowDescription()
	{
	    LabelText.text = LittleEmpire2.GameLogic.UI.DescriptionDialogFrame.Instance.TextText;
	    LabelTitle.text = LittleEmpire2.GameLogic.UI.DescriptionDialogFrame.Instance.TextTitle;
	}

	void Awake()
	{
		XDataDescriptionDialogFrameWrapper CD = this.GetComponent<XDataDescriptionDialogFrameWrapper>();
		
		if(CD != null)
		{
			this.enabled = CD.enabled;   
			
		    GOCamera = CD.GOCamera;
		    GOClose = CD.GOClose;
		    SpriteBg1 = CD.SpriteBg1;
		    SpriteBg2 = CD.SpriteBg2;
		    LabelText = CD.LabelText;
		    LabelTitle = CD.LabelTitle;
		}
	}

}
