/*
 * Fills one leaderboard row from a TopListItemInfo. InitiateByData picks the regular or the
 * cross-arena filler by useType. Both fillers set icon, level and name, and style the rank badge
 * and background by rank, with trophy sprites for the top three. Awake copies widget references
 * and useType from an XDataTopItem when one is attached.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;

public class TopItem : MonoBehaviour {


	public UISprite Icon;
	public TopListItemInfo Info;
	public UISprite NoFirst;
	public UISprite NoSec;
	public UILabel LevelLabel;
	public UILabel nameLabel;
	public UILabel ScoreLabel;
	public UISprite Back;
    public XDataTopItem.UseType useType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Reads the crossArenaTopItem part of the info and never writes ScoreLabel. Only Icon is
	/// null-checked, so the other widgets must be assigned.
	/// </summary>
	void InitCrossArenaTopItemInfo(TopListItemInfo In)
    {
        Info = In;
        if (Icon != null)
        {
            Icon.spriteName = UIUtils.GetUserIcon(In.crossArenaTopItem.icon);
        }
        // Level is stored zero-based: a stored level of 4 shows as "Lv 5".
        LevelLabel.text = "Lv " + (In.crossArenaTopItem.level + 1);
        nameLabel.text = In.crossArenaTopItem.name;
        if (In.crossArenaTopItem.rank == 0)
        {
            NoFirst.spriteName = string.Empty;
            NoSec.spriteName = "icon_top_1";
            NoSec.width = 60;
            NoSec.height = 80;
            Back.color = new Color(255f / 255f, 240f / 255f, 165f / 255f);
        }
        else if (In.crossArenaTopItem.rank == 1)
        {
            NoFirst.spriteName = string.Empty;
            NoSec.spriteName = "icon_top_2";
            NoSec.width = 60;
            NoSec.height = 80;
            Back.color = new Color(230f / 255f, 255f / 255f, 255f / 255f);
        }
        else if (In.crossArenaTopItem.rank == 2)
        {
            NoFirst.spriteName = string.Empty;
            NoSec.spriteName = "icon_top_3";
            NoSec.width = 60;
            NoSec.height = 80;
            Back.color = new Color(238f / 255f, 184f / 255f, 126f / 255f);
        }
        else
        {
            NoFirst.spriteName = UIUtils.GetNoFirstIcon(In.crossArenaTopItem.rank + 1);
            NoSec.spriteName = UIUtils.GetNoSecIcon(In.crossArenaTopItem.rank + 1);
            NoSec.width = 40;
            NoSec.height = 54;
            Back.color = new Color(210f / 255f, 196f / 255f, 181f / 255f);
        }   
    }

	/// <summary>
	/// Same layout as the cross-arena filler, but it reads In.TopItem and also shows the score.
	/// </summary>
	void InitTopItemInfo(TopListItemInfo In)
    {
		
		Info = In;
		if(Icon != null)
		{
            Icon.spriteName = UIUtils.GetUserIcon(In.TopItem.icon);
		}
		LevelLabel.text = "Lv " + (In.TopItem.level + 1);
		nameLabel.text = In.TopItem.name;
		ScoreLabel.text = In.TopItem.score.ToString();
		if(In.TopItem.rank == 0)
		{
			NoFirst.spriteName = string.Empty;
			NoSec.spriteName = "icon_top_1";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color = new Color(255/255f, 240/255f, 165/255f);
		}
		else if(In.TopItem.rank == 1)
		{
			NoFirst.spriteName = string.Empty;
			NoSec.spriteName = "icon_top_2";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color = new Color(230/255f, 255/255f, 255/255f);
		}
		else if(In.TopItem.rank == 2)
		{
			NoFirst.spriteName = string.Empty;
			NoSec.spriteName = "icon_top_3";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color = new Color(238/255f, 184/255f, 126/255f);
		}
		else
		{
			NoFirst.spriteName = UIUtils.GetNoFirstIcon(In.TopItem.rank + 1);
			NoSec.spriteName = UIUtils.GetNoSecIcon(In.TopItem.rank + 1);
			NoSec.width = 40;
			NoSec.height = 54;
			Back.color = new Color(210/255f, 196/255f, 181/255f);
		}


    }

    /// <summary>
    /// Any other useType leaves the row untouched; an argument that is not a TopListItemInfo throws
    /// InvalidCastException.
    /// </summary>
    void InitiateByData(object data)
    {
        if (this.useType == XDataTopItem.UseType.TopListItem)
            InitTopItemInfo((TopListItemInfo)data);
        else if (this.useType == XDataTopItem.UseType.CrossTopListItem)
            InitCrossArenaTopItemInfo((TopListItemInfo)data);
    }

    /// <summary>
    /// Info is not copied here; only the fillers set it.
    /// </summary>
    void Awake()
    {
        XDataTopItem data = GetComponent<XDataTopItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            this.Icon = data.Icon;
            this.NoFirst = data.NoFirst;
            this.NoSec = data.NoSec;
            this.LevelLabel = data.LevelLabel;
            this.nameLabel = data.nameLabel;
            this.ScoreLabel = data.ScoreLabel;
            this.Back = data.Back;
            this.useType = data.useType;
        }
    }
}
