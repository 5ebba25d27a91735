/*
 * Holds an icon's Id and Lv, set by Set or directly, and on click passes them to
 * UIUtils.OnIconClickShowTips with false and two zeros.
 */
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class ItemIconClk : MonoBehaviour
{
    public int Id;
    public int Lv;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Set(int Id, int Lv)
    {
        this.Id = Id;
        this.Lv = Lv;
    }

    void Awake()
    {
        XDataItemIconClk _dataBase = this.GetComponent<XDataItemIconClk>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
        }
    }

    void OnClick()
    {
        UIUtils.OnIconClickShowTips(Id, Lv, false, 0, 0);
    }
}
