/// <summary>
/// Takes its enabled state from an XDataInfoFrameWrapper on the same object in Awake, and
/// SetContent writes text into that component's ContentLabel.
/// </summary>
public class InfoFrameWrapper:UnityEngine.MonoBehaviour
{

	public XDataInfoFrameWrapper BaseType;
	/// <summary>
	///   Use this for initialization
	/// </summary>
	void Start() 
	{		
	}

	void Awake() 
	{
		BaseType = GetComponent<XDataInfoFrameWrapper>();
		if(BaseType != null)
		{
			enabled = BaseType.enabled;
		}
	}

	public void SetContent(string content)
	{
		BaseType.ContentLabel.text = content;
	}
}
