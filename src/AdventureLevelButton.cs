/*
 * Drives one node on the adventure level map. SetData stores the level ID and the position of the
 * next node, then RefreshUI reads the level's config and the player's adventure, user and warrior
 * data to set the label, frame, dot, collider, star row, arrow and glow objects. On the current
 * level, and on a boss level that is not current, it loads a hero model from two separate assets
 * and attaches it as a child once both have arrived. Awake copies widget references from a sibling
 * XDataAdventureLevelButton, and RefreshUI also reads that component directly, so it must be
 * present before SetData is called. A click opens the level info frame, or tells the player why
 * the level cannot be entered.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;

/// <summary>
/// Public widget fields can be set in the inspector, but Awake overwrites most of them from
/// BaseType when that component is present.
/// </summary>
public class AdventureLevelButton : MonoBehaviour
{
    /// <summary>
    /// Layout for one difficulty: the collider's center and size and the arrow widget's local Y,
    /// which RefreshUI looks up through LevelTypeSettings.
    /// </summary>
    private class LevelTypeSetting
    {
        public LevelTypeSetting(Vector2 center, Vector2 size, float arrowOffsetY)
        {
            Center = center;
            Size = size;
            ArrowOffsetY = arrowOffsetY;
        }

        public Vector2 Center { get; private set; }
        public Vector2 Size { get; private set; }
        public float ArrowOffsetY { get; private set; }
    }

    private const float StarAnimationInterval = 0.5f;
    private const float StarAnimationStartDelay = 0.5f;

    public const string UnlockedLevelDotName = "icon_adventure02";
    public const string LockedLevelDotName = "icon_adventure01";
    private const string UnlockedBossLevelDotName = "icon_adventure_pro02";
    private const string UnlockedEliteAdvLevelDotName = "icon_adventure_pro03";
    private const string LockedBossLevelDotName = "icon_adventure_pro01";

    public const string ActiveStar = "icon_pve_level";
    public const string InactiveStar = "icon_pve_level_gray";

    /// <summary>
    /// Only EASY, NORMAL and HARD have entries, and RefreshUI indexes this map directly, so a level
    /// of any other type throws KeyNotFoundException. HARD gets a taller collider shifted up by
    /// 38.5 and the arrow raised to 150.
    /// </summary>
    private static Dictionary<config.PBInstanceItemConf.PBInstanceType, LevelTypeSetting> LevelTypeSettings 
        = new Dictionary<config.PBInstanceItemConf.PBInstanceType, LevelTypeSetting>()
    {
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_EASY, new LevelTypeSetting(new Vector2(0, 0), new Vector2(80, 60), -10) },
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_NORMAL, new LevelTypeSetting(new Vector2(0, 0), new Vector2(100, 100), -10) },
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_HARD, new LevelTypeSetting(new Vector2(0, 38.5f), new Vector2(100, 170), 150) },
    };

    /// <summary>
    /// RefreshUI moves the star row right by this amount for each star the level has fewer than
    /// three.
    /// </summary>
    private const float StarSizeX = 12.5f;

    /// <summary>
    /// When the player has this hero, it is shown on the current level in place of the default
    /// hero.
    /// </summary>
    private const int PreferredHeroGID = 20000064;

    public UILabel LevelLabel;
    public UISprite AvatarSprite;
    public UISprite FrameSprite;
    public UISprite BackgroundSprite;
    public UISprite DotSprite;
	
    public GameObject LockObj;
    public GameObject QuestionObj;

    public GameObject IndicatorObj;
    public GameObject IndicatorEffectObj;

    public GameObject NormalLevelGroup;
    public GameObject EliteLevelGroup;
    public GameObject BossLevelGroup;
    public GameObject NonBossLevelGroup;
    public GameObject NonBossGlowObj;
    public GameObject BossGlowObj;

    public UITweener NonBossLevelTweener;
    public UITweener BossLevelTweener;

    public Transform ArrowWidgetTrans;

    public UISprite[] Stars;
    public GameObject StarGroupObj;
    public XDataAdventureLevelButton BaseType;

    /// <summary>
    /// Frame sprite for each difficulty; it covers the same three types as LevelTypeSettings, so
    /// any other type throws in RefreshUI.
    /// </summary>
    private static Dictionary<config.PBInstanceItemConf.PBInstanceType, string> LevelFrameTypeNameMap
        = new Dictionary<config.PBInstanceItemConf.PBInstanceType, string>()
    {
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_EASY,   "fbktong" },
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_NORMAL, "fbkyin" },
        { config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_HARD,   "fbkjin" },
    };

    private int levelID;

    /// <summary>
    /// Set between PlayUnlockAnimation and OnUnlockAnimationFinish, so a refresh during that window
    /// keeps the indicator hidden.
    /// </summary>
    private bool isUnlockAnimationPlaying = false;

    /// <summary>
    /// Collects the mesh and texture of the hero model being loaded; each LoadHeroResource call
    /// replaces it.
    /// </summary>
    private LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces pieces = null;
    private GameObject heroObj;

    /// <summary>
    /// Its x is compared with this node's local x to turn the current-level hero model left or
    /// right.
    /// </summary>
    private Vector3 nextDirPosition;

    private bool isCurrentLevel;
    private bool needsNavigator;

    public int LevelID
    {
        get
        {
            return levelID;
        }
    }

    /// <summary>
    /// Reveals stars start through start+count-1, clipped to the Stars array, fading each in from
    /// alpha 0 with a delay that grows by StarAnimationStartDelay per star. Example: start 1 and
    /// count 2 give star 1 a delay of 0.5 s and star 2 a delay of 1.0 s.
    /// </summary>
    public void PlayStarAnimation(int start, int count)
    {
        for (int i = start; i < start + count && i < Stars.Length; ++i)
        {
            UISprite star = Stars[i];
            star.gameObject.SetActive(true);
            star.alpha = 0;
            // Every tweener on a star gets the same delay, so all of that star's tweens start
            // together.
            UITweener[] tweens = Stars[i].GetComponents<UITweener>();
            foreach (UITweener tween in tweens)
            {
                tween.delay = 0.5f + StarAnimationStartDelay * (i - start);
                tween.PlayForward();
            }
        }
    }

    /// <summary>
    /// Hides the indicator, then shows the lock object and plays its tweens forward. The flag stays
    /// set until OnUnlockAnimationFinish runs, which also hides the lock again.
    /// </summary>
    public void PlayUnlockAnimation()
    {
        IndicatorObj.GetComponent<UISprite>().alpha = 0;

        isUnlockAnimationPlaying = true;
        LockObj.SetActive(true);
        UITweener[] tweens = LockObj.GetComponents<UITweener>();
        foreach (UITweener tween in tweens)
        {
            tween.PlayForward();
        }
    }

    public void OnUnlockAnimationFinish()
    {
        isUnlockAnimationPlaying = false;
        LockObj.SetActive(false);
    }

    /// <summary>
    /// Renames the object to LevelButton-&lt;id&gt;, the form matched by the newbie guide check in
    /// OnClick, then rebuilds the node through RefreshUI.
    /// </summary>
    public void SetData(int levelID, Vector3 nextDirPosition, bool needsNavigator)
    {
        this.levelID = levelID;
        this.nextDirPosition = nextDirPosition;

        name = "LevelButton-" + levelID;

        this.needsNavigator = needsNavigator;

        RefreshUI();
    }

    private void RefreshUI()
    {
        // Removes a model loaded by an earlier refresh before this refresh may load another.
        if (heroObj != null)
        {
            Destroy(heroObj);
        }
        heroObj = null;

        DataSysAdventure dsAdventrue = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
		DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        InstanceLevelConfig levelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID);

        // Boss (HARD) levels show the literal text BOSS; every other level shows its config Index.
        LevelLabel.text = (levelConfig.Type == config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_HARD) ? "BOSS" : levelConfig.Index.ToString();
        FrameSprite.spriteName = LevelFrameTypeNameMap[levelConfig.Type];

        // The cast requires the button's collider to be a BoxCollider; any other collider type
        // throws InvalidCastException.
        BoxCollider levelCollider = (BoxCollider)GetComponent<Collider>();
        levelCollider.center = LevelTypeSettings[levelConfig.Type].Center;
        levelCollider.size = LevelTypeSettings[levelConfig.Type].Size;

        bool isLevelLocked = dsAdventrue.IsLevelLocked(levelID);

        // The dot and NonNormalLevelSprite both depend on the lock state; on an unlocked level,
        // NonNormalLevelSprite also depends on the config's IsNormalLevel flag.
        DotSprite.spriteName = (isLevelLocked ? LockedLevelDotName : UnlockedLevelDotName);
        if (isLevelLocked)
        {
            BaseType.NonNormalLevelSprite.spriteName = LockedBossLevelDotName;
        }
        else
        {
            BaseType.NonNormalLevelSprite.spriteName = levelConfig.IsNormalLevel ? UnlockedBossLevelDotName : UnlockedEliteAdvLevelDotName;
        }

        // Here "normal" means the EASY type, which is a different test from the config's
        // IsNormalLevel flag used above and below.
        bool isNormalLevel = (levelConfig.Type == config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_EASY);

        NormalLevelGroup.SetActive(isNormalLevel);
        BaseType.NonNormalLevelGroup.SetActive(!isNormalLevel);
        BaseType.NavigateIndicatorObj.SetActive(needsNavigator);

        // Only EASY levels hide their star row.
        StarGroupObj.SetActive(levelConfig.Type != config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_EASY);

        // Skipped while the unlock animation runs, so a refresh does not undo the alpha of 0 set
        // by PlayUnlockAnimation.
        if (!isUnlockAnimationPlaying)
        {
            IndicatorObj.GetComponent<UISprite>().alpha = 1;
        }

        int rank = dsAdventrue.GetLevelRank(levelID);

        // A level with 3 stars gives x = 0, one with 2 stars gives 12.5, and one with 1 star gives
        // 25.
        float x = ((3 - levelConfig.StarCount) * StarSizeX);

        StarGroupObj.transform.localPosition = new Vector3(x, StarGroupObj.transform.localPosition.y, 0);

        // Star i is lit when i is below the player's rank. For example, StarCount 3 with rank 2
        // lights stars 0 and 1 and leaves star 2 gray.
        for (int i = 0; i < Mathf.Min(levelConfig.StarCount, Stars.Length); ++i)
        {
            Stars[i].gameObject.SetActive(true);
            Stars[i].spriteName = (i < rank ? ActiveStar : InactiveStar);
        }

        // Hides the slots beyond the level's star count; the slots shown by the loop above are
        // left alone.
        for (int i = levelConfig.StarCount; i < Stars.Length; ++i)
        {
            Stars[i].gameObject.SetActive(false);
        }

        ArrowWidgetTrans.localPosition = new Vector3(ArrowWidgetTrans.localPosition.x, LevelTypeSettings[levelConfig.Type].ArrowOffsetY, ArrowWidgetTrans.localPosition.z);


        // A level is current when its ID equals LastLevelID (for normal levels) or
        // LastEliteLevelID (for all others).
        isCurrentLevel = levelConfig.LevelID == (levelConfig.IsNormalLevel ? dsAdventrue.LastLevelID : dsAdventrue.LastEliteLevelID);

        // True for every non-EASY type, not only for elite levels; it chooses the boss glow over
        // the non-boss glow.
        bool isCurrentEliteLevel = !(levelConfig.Type == config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_EASY);
        if (isCurrentLevel)
        {
            IndicatorObj.SetActive(true);
            NonBossGlowObj.SetActive(!isCurrentEliteLevel);
            BossGlowObj.SetActive(isCurrentEliteLevel);
            BaseType.NonNormalLevelGlowObj.SetActive(isCurrentEliteLevel);

            Logger.LogYellow("Current Pos: " + transform.localPosition + ", Next Dir Pos: " + nextDirPosition);



            // Default hero for the current level, replaced below by PreferredHeroGID when that
            // hero applies. A player with no hero gets no model.
            var firstHeroConf = ScenarioFrameWrapper.QueryFirstSuitableHero();
            int targetGID = firstHeroConf == null ? 0 : firstHeroConf.gid;

            // If the warrior data system is missing, the default hero is kept.
            var dsWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
            if (dsWarrior != null)
            {
                // The preferred hero is used when it is among the carried heroes, or when no hero
                // is carried and the user owns it.
                if (dsWarrior.CarryedHeros.Exists(id =>
                    {
                        config.PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetHeroConf(id);
                        return heroConf != null && heroConf.gid == PreferredHeroGID;
                    }) ||
                    (dsWarrior.CarryedHeros.Count == 0 && dsUser.ViewUser.heroes.Exists(hero => hero.gid == PreferredHeroGID)))
                {
                    targetGID = PreferredHeroGID;
                }
            }


            if (targetGID != 0)
            {
                // Turns the model to -135 degrees when the next node lies to the left and to 135
                // otherwise. The canvas passes Vector3.zero, so there the facing depends only on
                // which side of x = 0 this node sits.
                LoadHeroResource(targetGID, nextDirPosition.x < transform.localPosition.x ? -135f : 135f);
            }
        }
        else
        {
            IndicatorObj.SetActive(false);
            BaseType.NonNormalLevelGlowObj.SetActive(false);
        }

        // A boss level that is not current shows its monster model; no angle is passed, so the
        // model faces along its config's uiDirection.
        if (!isCurrentLevel && levelConfig.Type == config.PBInstanceItemConf.PBInstanceType.INSTANCE_TYPE_HARD)
        {
            int heroGID = levelConfig.MonsterID;
            // A MonsterID of zero falls back to the fixed GID 20000002 and logs a warning.
            if (heroGID == 0)
            {
                Logger.LogWarning("Config Level: " + levelConfig.LevelID + ", with monster ID = 0, use mock up id instead.");
                heroGID = 20000002;
            }
            LoadHeroResource(heroGID,null);
        }
    }

    /// <summary>
    /// Receives NGUI's OnClick message. An unlocked level opens the info frame unless the user's
    /// level is below MinUserLevel; a locked level only logs and may show a toast.
    /// </summary>
    private void OnClick()
    {
        DataSysAdventure dsAdventrue = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
        if (!dsAdventrue.IsLevelLocked(levelID))
        {
            int levelMinRequirement = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID).MinUserLevel;
			DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			int userCurrentLevel = dsUser.ViewUser.level;
            // The toast text is formatted with MinUserLevel + 1; for example, a requirement of 9
            // passes 10.
            if (userCurrentLevel < levelMinRequirement)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_667"), levelMinRequirement + 1), 0);
                return;
            }

            // The frame's Config is assigned before Active is called, so it is in place when the
            // frame opens.
            AdventureLevelInfoFrame frame = (AdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.AdventureLevelInfoFrame);
            frame.Config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AdventureLevelInfoFrame);

            // The newbie guide advances only when its arrow targets this specific level button
            // path.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            {
                string targetName = App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget;
                if (targetName != null && targetName.Contains("LevelMap/Chapter0/LevelButton-89000101"))
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
            }
        }
        else
        {
            Logger.Log(string.Format("Locked level node {0} is clicked.", GetInstanceID()));
            // The toast appears only when IsAdventureLevel is false for this level ID.
            if (!((GlobalType)levelID).IsAdventureLevel())
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_585"), 0);
            }
        }
    }

    /// <summary>
    /// Starts two asynchronous loads, the model prefab and its texture. Each callback stores its
    /// piece in pieces and calls OnResourcePiecesReady, which builds the model only once
    /// pieces.IsReady is true. A null yAngleOffset means the warrior config's uiDirection is used.
    /// </summary>
    private void LoadHeroResource(int heroGID, float? yAngleOffset)
    {
        Logger.Log("Load hero model for GID: " + heroGID);

        config.PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(heroGID);

        pieces = new LittleEmpire2.GameLogic.UI.FrameAssistantScript.ResourcePieces();

        Action OnResourcePiecesReady = () => {
            // this != null uses Unity's overloaded equality, so a button destroyed before a load
            // finishes builds no model.
            if (this != null && pieces != null && pieces.IsReady)
            {
                var levelConfig = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelID);

                if (!yAngleOffset.HasValue)
                {
                    yAngleOffset = warriorConf.uiDirection;
                }

                heroObj = (GameObject)GameObject.Instantiate(pieces.MeshRes, Vector3.zero, Quaternion.Euler(0, yAngleOffset.Value, 0));
                heroObj.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
                heroObj.transform.localScale = Vector3.one*0.3f;
                heroObj.transform.parent = transform;
                heroObj.transform.localPosition = new Vector3(0, 3.3f, -50);
                // Every skinned mesh material is switched to the Mobile/Diffuse shader and given
                // the texture from the second load.
                MaterialModifier.ModifySkinnedMeshMaterial(heroObj, material =>
                {
                    material.shader = Shader.Find("Mobile/Diffuse");
                    material.mainTexture = (Texture)pieces.TextureRes;
                });
                heroObj.SetActive(true);

                // The model root needs an Animator; the trigger is walk on the current level and
                // idle elsewhere.
                heroObj.GetComponent<Animator>().SetTrigger(GetAnimationName());
            }
        };


        LittleEmpire2.App.ResourceMgr.GetAsset(warriorConf.model + ".prefab",
            warriorConf.model + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener(
                (UnityEngine.Object obj, string str) =>
                {
                    pieces.MeshRes = obj;
                    OnResourcePiecesReady();
                }, string.Empty), false, 0, 0);

        // The asset name uses the first 13 characters of the texture path; a shorter path throws
        // ArgumentOutOfRangeException.
        string pngPath = warriorConf.texture.Substring(0, 13);
        LittleEmpire2.App.ResourceMgr.GetAsset(warriorConf.texture + ".png",
            pngPath + "_tex", new LittleEmpire2.Base.ResMgr.ResListener(
                (UnityEngine.Object obj, string str) =>
                {
                    pieces.TextureRes = obj;
                    OnResourcePiecesReady();

                }, string.Empty), false, 0, 0);
    }

    private string GetAnimationName()
    {
        return (isCurrentLevel ? "walk" : "idle");
    }

    /// <summary>
    /// Fires the animation trigger again each time the button is re-enabled, so a model that
    /// already exists goes back to walk or idle.
    /// </summary>
    private void OnEnable()
    {
        if (heroObj != null && heroObj.GetComponent<Animator>() != null)
        {
            heroObj.GetComponent<Animator>().SetTrigger(GetAnimationName());
        }
    }

    /// <summary>
    /// The canvas activates each clone before calling SetData, so this runs first and the widgets
    /// RefreshUI uses come from the XDataAdventureLevelButton on the same object. The enabled state
    /// of that component is mirrored as well.
    /// </summary>
    private void Awake()
    {
        BaseType = GetComponent<XDataAdventureLevelButton>();
        if(BaseType != null)
        {
            enabled = BaseType.enabled;
            LevelLabel = BaseType.LevelLabel;
            AvatarSprite = BaseType.AvatarSprite;
            FrameSprite = BaseType.FrameSprite;
            BackgroundSprite = BaseType.BackgroundSprite;
            DotSprite = BaseType.DotSprite;
            LockObj = BaseType.LockObj;
            QuestionObj = BaseType.QuestionObj;
            IndicatorObj = BaseType.IndicatorObj;
            IndicatorEffectObj = BaseType.IndicatorEffectObj;
            NormalLevelGroup = BaseType.NormalLevelGroup;
            EliteLevelGroup = BaseType.EliteLevelGroup;
            NonBossGlowObj = BaseType.NonBossGlowObj;
            BossGlowObj = BaseType.BossGlowObj;
            NonBossLevelTweener = BaseType.NonBossLevelTweener;
            ArrowWidgetTrans = BaseType.ArrowWidgetTrans;
            Stars = BaseType.Stars;
            StarGroupObj = BaseType.StarGroupObj;
        }
    }
}
