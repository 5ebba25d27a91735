/*
 * Shows a guide toast message and places its text object at a screen point converted to world
 * space through the referenced camera; Awake can copy these references from a sibling
 * XDataNewbieguideToastView.
 */
using UnityEngine;

public class NewbieguideToastView : MonoBehaviour
{
    public UILabel MessageLabel;

    public GameObject CamGo;
    public GameObject TextObj;

    void Start()
    {
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }

    public void ShowMessage(string message)
    {
        MessageLabel.text = message;
    }

    public void SetScreenPos(Vector2 pos)
    {
        //  受到PC平台，跟手机平台的 设定位置影响。
        //  pc平台的标准  （0，0）坐标是在窗口的 左上角
        //  手机平台的标准（0，0）坐标是在 游戏画面的 左下角

        //  NGUI这个类库传入的 是一个PC平台标准的坐标点 
        //  所以这里要给坐标数据 做一次转换。
        float y = Screen.height - pos.y;
        // Example: on a screen 1080 high, an input y of 100 becomes 980.
        float x = pos.x;

        // A z of 0 is the distance from the camera, so the world point lies in the camera's own
        // plane.
        var posi = CamGo.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(x, y, 0));
        TextObj.transform.position = posi;
    }

	void Awake()
	{

		XDataNewbieguideToastView data = GetComponent<XDataNewbieguideToastView>();
		if (null != data)
		{
			this.enabled = data.enabled;
            MessageLabel = data.MessageLabel;
            CamGo = data.CamGo;
            TextObj = data.TextObj;
            
        }
	}
}
