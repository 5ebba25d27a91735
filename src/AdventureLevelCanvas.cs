/*
 * Lays out one chapter of the adventure map. SetChapter or SetMode chooses the chapter and the
 * normal or elite track, then RefreshUI clears the old nodes and clones the template LevelButton
 * once per level in Index order. Each clone is placed by projecting a 3D anchor from
 * ChapterModelButtons into the UI camera, and consecutive nodes are joined by line segments. The
 * newest canvas is published through the static ActiveCanvas, and enabling or disabling the canvas
 * shows or hides the chapter navigation buttons in AdventureUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.UnityEx;

public class AdventureLevelCanvas : MonoBehaviour 
{
	public enum AdventureMode
	{
		Normal, 
		Elite, 
	}

    private const string LevelBtnPrefix = "LevelBtn";
    private const float LineWidth = 0.05f;
    /// <summary>
    /// Added to both ends of each line, shifting it by 1 on z from the dot positions.
    /// </summary>
    private readonly Vector3 LineOffset = new Vector3(0, 0, 1);

    public static AdventureLevelCanvas ActiveCanvas = null;

	public AdventureLevelButton LevelButton;
    public UILabel ChapterTitleLabel;
    public GameObject LevelEdgeGroup;

    public LineRenderer LevelEdgeRenderer;
    public LineRenderer UnpassedLevelEdgeRenderer;
	
	private int instanceID;
    public int InstanceID
    {
        get
        {
            return instanceID;
        }
    }

    private Camera mainCamera;
    private Camera uiCamera;
    private AdventureMode adventureMode;

    private ChapterModelButtons chapterModelButtons = null;

    /// <summary>
    /// Copies references from a sibling XDataAdventureLevelCanvas. If the template button has no
    /// AdventureLevelButton, one is added, so every clone made in RefreshUI has one.
    /// </summary>
    void Awake()
    {
        XDataAdventureLevelCanvas BaseType = GetComponent<XDataAdventureLevelCanvas>();
        if(BaseType != null)
        {
            enabled = BaseType.enabled;
            if(BaseType.LevelButton != null)
            {
                LevelButton = BaseType.LevelButton.gameObject.GetComponent<AdventureLevelButton>();
                if (LevelButton == null)
                {
                    LevelButton = BaseType.LevelButton.gameObject.AddComponent<AdventureLevelButton>();
                }
            }
            ChapterTitleLabel = BaseType.ChapterTitleLabel;
            LevelEdgeGroup = BaseType.LevelEdgeGroup;
            LevelEdgeRenderer = BaseType.LevelEdgeRenderer;
            UnpassedLevelEdgeRenderer = BaseType.UnpassedLevelEdgeRenderer;
        }
    }

    /// <summary>
    /// Runs whenever Unity creates the component, so ActiveCanvas points at the newest canvas;
    /// OnDestroy clears it only if no newer canvas has taken its place.
    /// </summary>
    public AdventureLevelCanvas()
    {
        ActiveCanvas = this;
    }

    void OnDestroy()
    {
        if(ActiveCanvas == this)
        {
            ActiveCanvas = null;
        }
    }

    void OnEnable()
    {
        AdventureUI.ActiveInstance.SetChapterNavigationButtonsVisible(true);
    }

    void OnDisable()
    {
        AdventureUI.ActiveInstance.SetChapterNavigationButtonsVisible(false);
    }
	
	public void SetMode(AdventureMode mode)
	{
		this.adventureMode = mode;
		
		RefreshUI();
	}

	public void SetChapter(int instanceID, AdventureMode mode)
	{
		this.instanceID = instanceID;
		this.adventureMode = mode;
		
		RefreshUI();
	}

	/// <summary>
	/// Turns a world point seen by InstanceCamera into the matching world point of the UI camera by
	/// going through screen space. Both cameras are found once and then cached, and z is zeroed at
	/// both steps so the result lies on the UI plane.
	/// </summary>
	private Vector3 CalculateUIPosition(Vector3 anchorPosition)
	{
        if (mainCamera == null)
        {
            mainCamera = GameObject.Find("InstanceCamera").GetComponent<Camera>();
        }

        if (uiCamera == null)
        {
            uiCamera = transform.root.FindChild("UI Root/Camera").GetComponent<Camera>();
        }

        // get point in screen space
        Vector3 screenPosition = mainCamera.WorldToScreenPoint(anchorPosition);
        screenPosition.z = 0;

        // transform it to world position on plane screen (i.e. camera far plane) in ui camera
        Vector3 worldPosition = uiCamera.ScreenToWorldPoint(screenPosition);
        worldPosition.z = 0;

		return worldPosition;
	}
    
    /// <summary>
    /// A normal level uses anchor Index - 1, while an elite level borrows the anchor of the normal
    /// level named by its OpenLevelID, so the two share a spot. Example: a normal level with Index
    /// 3 uses LevelAnchors[instanceIndex][2].
    /// </summary>
    public Transform GetLevelAnchor(int instanceIndex, InstanceLevelConfig levelConfig)
    {
        Transform anchor;

        int levelIndex = 0;
		
		if (levelConfig.IsNormalLevel)
		{
			int normalLevelIndex = levelConfig.Index - 1;
			levelIndex = normalLevelIndex;
		}
		else
		{
			int normalLevelIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelConfig.OpenLevelID).Index - 1;
			levelIndex = normalLevelIndex;
		}

        anchor = chapterModelButtons.LevelAnchors[instanceIndex][levelIndex];

        return anchor;
    }

	private void RefreshUI()
	{
        // Removes the buttons and lines from the previous refresh before building new ones.
        Clean();

        if (chapterModelButtons == null)
        {
            chapterModelButtons = transform.root.FindChild("ChapterButtonModels").GetComponent<ChapterModelButtons>();
        }

        int instanceIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(instanceID);

		InstanceConfig instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfig(instanceID);
		List<InstanceLevelConfig> levelConfigs = new List<InstanceLevelConfig>();
		
		levelConfigs.AddRange((adventureMode == AdventureMode.Normal) ? instanceConfig.LevelConfigDict.Values
                                                                      : instanceConfig.EliteLevelConfigDict.Values);
		
		Logger.LogYellow("Level count: " + levelConfigs.Count);
		
		// Sorting by ascending Index means the lines join neighbouring list entries in map order.
		levelConfigs.Sort((lhs, rhs) => lhs.Index < rhs.Index ? -1 : (lhs.Index == rhs.Index ? 0 : 1));
	
		ChapterTitleLabel.text = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(instanceID);
	
		DataSysAdventure dsAdventrue = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

        // 0 when there is no newly ranked level.
        int newlyOpenLevelID = dsAdventrue.NewlyRankedLevelID.HasValue ? dsAdventrue.NewlyRankedLevelID.Value : 0;
        int newlyLevelIndex = int.MaxValue - 1;
        bool unlockNewLevel = false;

        AdventureUI.ActiveInstance.RefreshChapterNavigationButtonUI(instanceIndex);

        Vector3 prevNodePos = Vector3.zero;
        Logger.Log("LevelAnchors count: " + chapterModelButtons.LevelAnchors.Count);
		
		for (int i = 0; i < levelConfigs.Count; ++i)
		{
			InstanceLevelConfig levelConfig = levelConfigs[i];

            GameObject levelButtonObj = GameObject.Instantiate(LevelButton.gameObject);
            levelButtonObj.SetActive(true);
            levelButtonObj.transform.parent = transform;
            levelButtonObj.transform.ResetLocalTRS();

            AdventureLevelButton levelButton = levelButtonObj.GetComponent<AdventureLevelButton>();
            // SetData below renames the object to LevelButton-<id>, replacing this name.
            levelButton.name = LevelBtnPrefix + levelConfig.LevelID;

			levelButton.SetData(levelConfig.LevelID, Vector3.zero, false);

            // Animates the stars gained since the old rank; for example, old rank 1 and new rank 3
            // animate stars 1 and 2. The record is then reset, so this plays only once.
            if (levelConfig.LevelID == newlyOpenLevelID)
            {
                levelButton.PlayStarAnimation(dsAdventrue.NewlyRankedLevelOldRank, dsAdventrue.NewlyRankedLevelNewRank - dsAdventrue.NewlyRankedLevelOldRank);
                if (dsAdventrue.NewlyRankedLevelOldRank == 0)
                {
                    unlockNewLevel = true;
                }

                dsAdventrue.ResetNewlyOpenLevel();

                newlyLevelIndex = levelConfig.Index;
            }

			Transform nodeAnchor = GetLevelAnchor(instanceIndex, levelConfig);

            levelButton.transform.position = CalculateUIPosition(nodeAnchor.position);
            // Keeps x and y from the projection and sets local z to 0.
            levelButton.transform.localPosition = new Vector3(levelButton.transform.localPosition.x, levelButton.transform.localPosition.y, 0);

			if (i > 0)
			{
				// Draws a segment from the previous dot to this one; a segment that ends at a
				// locked level uses the unpassed style.
				GameObject lineObj = NGUITools.AddChild(LevelEdgeGroup, (dsAdventrue.IsLevelLocked(levelConfig.LevelID)
                                         ? UnpassedLevelEdgeRenderer.gameObject : LevelEdgeRenderer.gameObject) );
                lineObj.SetActive(true);
				LineRenderer lineRenderer = (LineRenderer)lineObj.GetComponent<Renderer>();
				lineRenderer.SetVertexCount(2);
				lineRenderer.SetWidth(LineWidth, LineWidth);
				lineRenderer.SetColors(Color.white, Color.white);
				lineRenderer.SetPosition(0, prevNodePos);
				lineRenderer.SetPosition(1, levelButton.DotSprite.transform.position + LineOffset);
			}

            prevNodePos = levelButton.DotSprite.transform.position + LineOffset;
		}
	}

    public void Clean()
    {
        gameObject.RemoveChildrenWithComponent<AdventureLevelButton>(true);
        LevelEdgeGroup.RemoveChildrenWithComponent<LineRenderer>(true);
    }
}
