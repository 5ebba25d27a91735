/*
 * Places a tooltip label and its arrow near a point and closes the frame on click. SetText and
 * SetPosition only store their values, and RefreshUI applies them, so RefreshUI must be called
 * after them.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
public class TipFrameWrapper : MonoBehaviour {
	private const float MarginV = 20.0f;
	private const float MarginH = 20.0f;
	private const float ArrowWidth = 40.0f;
	private const float ArrowHeight = 40.0f;
	public UILabel ContentLabel;
	public Transform ArrowTransform;
	
	private string text;
	private Vector2 pos;
	
	
	public void SetText(string text)
	{
		this.text = text;
	}
	
	//设置提示框位置
	public void SetPosition(Vector2 pos)
	{
		this.pos = pos;
	}
	
	//刷新UI
	public void RefreshUI()
	{
		ContentLabel.text = text;
		// Half the screen size gives the bounds of a coordinate space centred on the screen.
		float screenWidth = NGUITools.screenSize.x * 0.5f;
		float screenHeight = NGUITools.screenSize.y * 0.5f;
		// Centres the label on pos.x and keeps the whole label, plus margins, inside the screen.
		float targetX = Mathf.Clamp(pos.x - ContentLabel.width * 0.5f, -screenWidth + MarginH, screenWidth - MarginH - ContentLabel.width);
		// Keeps the label, plus margins, inside the screen vertically.
		float targetY = Mathf.Clamp(pos.y, -screenHeight + MarginV, screenHeight - MarginV - ContentLabel.height);

		// Example: on a 1280-wide screen with a 200-wide label and pos.x of 600, targetX starts at
		// 600 minus 100 = 500 and is clamped to 640 minus 20 minus 200 = 420.
		ContentLabel.transform.localPosition = new Vector3(targetX, targetY);
		// The arrow keeps the requested x, so it stays at pos while the label shifts.
		ArrowTransform.transform.localPosition = new Vector3(pos.x, targetY);
        Logger.Log("raw position: " + pos);
	}

	private void OnClick()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TipFrame, false);
	}

    void Awake() {
    XDataTipFrameWrapper XData = GetComponent<XDataTipFrameWrapper>();
    if (XData != null)
    {
        enabled = XData.enabled;
        ContentLabel = XData.ContentLabel;
        ArrowTransform = XData.ArrowTransform;
    }
}
}
