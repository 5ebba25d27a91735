using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class FormationItem : MonoBehaviour
{
    public GameObject Icon;
    public GameObject AddSprite;
    public UILabel FormationName;
    /// <summary>
    /// Index, type and name from the last Refresh call, read by OnClick.
    /// </summary>
    private int index;
    private int type;
    private string name;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //type:-1，未保存过 0，保存过  1，编辑
    public void Refresh(int type, int index, string name)
    {
        // A type other than -1, 0 or 1 leaves the widgets as they were, though index, name and
        // type are still stored.
        if (type == -1)
        {
            Icon.SetActive(false);
            AddSprite.SetActive(true);
            FormationName.text = string.Empty;
        }
        else if (type == 0 || type == 1)
        {
            Icon.SetActive(true);
            AddSprite.SetActive(false);
            FormationName.text = name;
        }
        this.index = index;
        this.name = name;
        this.type = type;
    }

    void OnClick()
    {
        if (type == -1)
        {
            // The naming frame's static Index and name are set before it is activated; e.g. index
            // 3 fills the auto-name template with "3".
            FormationSetNameFrame.Index = index;
            FormationSetNameFrame.CurrentFormationName = string.Format(MultilanguageMgr.GetMutiText(Multilanguage.str.formation_save_auto_name), index.ToString());
            App.Game.GUIFrameMgr.Active((int)GameFrameID.FormationSetNameFrame);
        }
        else if (type == 0)
        {
            // Mode 0 takes the name from the loaded layout rather than from the name passed to
            // Refresh.
            DataSysFormantion formationSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;
            var layout = formationSys.LoadFormation(index);

            FormationSetNameFrame.Index = index;
            FormationSetNameFrame.CurrentFormationName = layout.name;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.FormationSetNameFrame);
        }
        else if (type == 1)
        {
            (App.Game.GameStateMgr.ActiveState as Battle3DState).LoadFormation(index);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationFrame, false);
        }

    }


    void Awake()
    {
        XDataFormationItem config = GetComponent<XDataFormationItem>();
        if (config != null)
        {
            enabled = config.enabled;
		
            Icon = config.Icon;
		
            AddSprite = config.AddSprite;
		
            FormationName = config.FormationName;
		
        }	
    }
}
