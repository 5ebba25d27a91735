/*
 * Shows the difficulty levels of one event adventure: a title, remaining challenges, stamina cost
 * and one button per configured difficulty. SetType and SetBelongType must be called before
 * RefreshUI or OnInfoBtn, because both look up the event config from those two values. LevelBtn
 * serves as the template for the buttons.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

using UnityEngine;

public class EventAdventureDifficultyFrameWrapper : MonoBehaviour
{
    public EventAdventureLevelBtn LevelBtn;
    public UIGrid Grid;
    public UILabel ChallengeCountLabel;
    public UILabel StaminaCostLabel;
    public UILabel TitleLabel;
    public int MaxLevelCount;

    private int type;
    private int belongType;

    public void SetType(int type)
    {
        this.type = type;
    }

    public void SetBelongType(int belongType)
    {
        this.belongType = belongType;
    }

    public void RefreshUI()
    {
        DataSysEventAdventure dataSysMgr = (DataSysEventAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE);
        DataSysEventAdventure.Data data = dataSysMgr.GetData(type);

        EventInstanceConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(type, belongType);

        TitleLabel.text = MultilanguageMgr.GetMutiText(config.NameID); 
        // Shows remaining over maximum, so with MaxCount 5 and PlayCount 2 the label reads "3/5".
        ChallengeCountLabel.text = (data.MaxCount - data.PlayCount) + "/" + data.MaxCount;
        StaminaCostLabel.text = config.StaminaCost.ToString();

  
        // Walks backwards so that destroying children does not shift the indexes still to be
        // visited. The template button is kept.
        for (int c = Grid.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = Grid.transform.GetChild(c);
            if (child.gameObject != LevelBtn.gameObject && child.GetComponent<EventAdventureLevelBtn>() != null)
            {
                NGUITools.Destroy(child.gameObject);
            }
        }
        for (int i = 0; i < MaxLevelCount; i++)
        {
            // Difficulties 0 to MaxLevelCount - 1 are tried in order. A difficulty with no level
            // config gets no button.
            EventInstanceLevelConfig levelConfig = config.LevelConfigList.Find(e => e.Difficulty == i);

            if (levelConfig != null)
            {
                // Buttons from an earlier call were removed above, so each call shows one set.
                GameObject btn = NGUITools.AddChild(Grid.gameObject, LevelBtn.gameObject);
                btn.SetActive(true);
                EventAdventureLevelBtn levelBtn = btn.GetComponent<EventAdventureLevelBtn>();
                levelBtn.SetConfig(levelConfig);
            }
        }
        Grid.repositionNow = true;
    }
    public void OnInfoBtn()
    {
        EventInstanceConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(type, belongType);
        string description = GameLogicUtil.GetDescTimeReplaceString(config.DescriptionID);
        // Turns the literal two-character sequence \n in the text into real line breaks.
        description = description.Replace(@"\n", "\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(description, string.Empty);
    }

	void Awake() {
		// Copies references from an XDataEventAdventureDifficultyFrameWrapper on the same object,
		// adding an EventAdventureLevelBtn to the referenced object if it has none.
		XDataEventAdventureDifficultyFrameWrapper instance = GetComponent<XDataEventAdventureDifficultyFrameWrapper>();

		if(instance != null) {
			enabled = instance.enabled;
			if(instance.LevelBtn != null) {
				LevelBtn = instance.LevelBtn.gameObject.GetComponent<EventAdventureLevelBtn>();
				if(LevelBtn == null) {
					LevelBtn = instance.LevelBtn.gameObject.AddComponent<EventAdventureLevelBtn>();
				}
			}
			Grid = instance.Grid;
			ChallengeCountLabel = instance.ChallengeCountLabel;
			StaminaCostLabel = instance.StaminaCostLabel;
			TitleLabel = instance.TitleLabel;
			MaxLevelCount = instance.MaxLevelCount;
		}
	}
}
