/*
 * Sets the tooltip's text and places it at the mouse so that it stays on screen. The background is
 * sized to fit the text. The position is then clamped in viewport space through the UI camera, or
 * in screen pixels when there is no camera.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class Tooltip : UITooltip {

	protected override void SetText (string tooltipText)
	{
        if (text != null && !string.IsNullOrEmpty(tooltipText))
		{
			mTarget = 1f;
			if (text != null) text.text = tooltipText;
			mPos = Input.mousePosition;
		
			// Resize the background and choose the tooltip's position
			if (background != null)
			{
				Transform textTrans = text.transform;
				Vector3 textPos = textTrans.localPosition;
				Vector3 textScale = textTrans.localScale;
			
				mSize = text.printedSize;
				mSize.x *= textScale.x;
				mSize.y *= textScale.y;
				Vector4 borders = background.border;
				// The padding is both borders plus twice the text's offset past the left border.
				// With the text at x 20 and borders of 8, the width grows by 8 + 8 + 24 = 40.
				mSize.x += borders.x + borders.z + (textPos.x - borders.x) * 2f;
				mSize.y += borders.y + borders.w + (-textPos.y - borders.y) * 2f;
				background.width = Mathf.RoundToInt(mSize.x);
				background.height = Mathf.RoundToInt(mSize.y);
			}
			if(uiCamera != null)
			{
				mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
				mPos.y = Mathf.Clamp01(mPos.y / Screen.height);
				float size = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
				float height = Screen.height * 0.5f / size;
				Vector2 mySize = new Vector2(height * mSize.x / Screen.width, height * mSize.y / Screen.height);
			
				// In 0..1 viewport units, the left edge moves left until the right edge fits, and
				// y is kept at least the tooltip's height so its lower edge stays on screen.
				mPos.x = Mathf.Min(mPos.x, 1f - mySize.x);
				mPos.y = Mathf.Max(mPos.y, mySize.y);
			
				mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
				mPos = mTrans.localPosition;
				mPos.x = Mathf.Round(mPos.x);
				mPos.y = Mathf.Round(mPos.y);
				mTrans.localPosition = mPos;
			}
			else
			{
				if((mPos.x + mSize.x) > Screen.width)
					mPos.x = Screen.width - mSize.x;
				if((mPos.y - mSize.y) < 0)
					mPos.y = mSize.y;
				
				mPos.x -= Screen.width * 0.5f;
				mPos.y -= Screen.height * 0.5f;
			}
		}
		else
		{
			mTarget = 0f;
		}
	}
	/// <summary>
	/// Passing null takes the empty-text branch, which sets mTarget to 0.
	/// </summary>
	public void Hide()
	{
		SetText(null);
	}
}
