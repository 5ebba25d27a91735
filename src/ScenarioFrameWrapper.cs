/*
 * Plays a scripted dialogue scene. StartScenario clears the subtitle UI and rewinds both hero
 * anchors. LoadResources then loads a model and a texture asynchronously for each line that has a
 * talker, and the fade-in tweens start once the last model is instantiated. When the fade-in
 * finishes, OnFadeInOutFinish starts ScenarioCoroutine, which walks the lines in order: it slides
 * in the left anchor (player) or right anchor (NPC), types the localized text, and waits for
 * OnTouchOnScreen before the next line. After the last line, or on OnSkipBtn, isFadingOut is set
 * and the fade-out runs, so the same callback then closes the frame through FinishScenario.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using config;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using System;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;

/// <summary>
/// Manages basic event logic
/// </summary>
public class ScenarioFrameWrapper : MonoBehaviour
{
	#region Constants
	/// <summary>
	/// Only child UITweeners whose tweenGroup equals this value are driven by the fade-in and
	/// fade-out methods, so tweens in other groups are left alone.
	/// </summary>
	const int FadeInOutTweenGroup = 1;
	const int IdleAnimationIndex = 1;
	const int NoActiveIndex = -1;
    /// <summary>
    /// Scales the typewriter's total draft time in GetCurrentLineWholeTextDuration, which then
    /// applies a 1.3 second floor.
    /// </summary>
    const float WaitDurationFactor = 0.8f;
    /// <summary>
    /// Per-character typewriter delay forced in Start on devices that DeviceUtil reports as missing
    /// UILabel text.
    /// </summary>
    const float CharDelayOnPoorDevice = 0.05f;
    #endregion

    #region Script properties
    #region NPC Dialog related properties
    public GameObject[] NPCSubtitleGroups;
    public UILabel[] NPCTitleLabels;
    public TypewritterLabelEffect[] NPCLabelEffects;
    public GameObject[] IndicatorObjs;
    public UILabel BlackNPCLineLabel;
    public Transform NPCLeftAnchor, NPCRightAnchor;
    #endregion
    #endregion

    #region Data sources
    ScenarioConfig config;
    bool isFadingOut = false;
    /// <summary>
    /// Holds the loaded mesh and texture for each line's serial number, filled in piece by piece as
    /// the two asynchronous loads for that line complete.
    /// </summary>
    SortedList<int, ResourcePieces> resourcePieces = new SortedList<int, ResourcePieces>();
	/// <summary>
	/// Instantiated talker models keyed by line serial number; EnableTalker and
	/// DisableInactiveTalker show or hide them by this key.
	/// </summary>
	SortedList<int, GameObject> talkerObjs = new SortedList<int, GameObject>();
    GameObject activeTalkerObj;
    /// <summary>
    /// Used for skipping heroes animations processing.
    /// </summary>
    List<UITweener> heroPosTweens = new List<UITweener>();
    /// <summary>
    /// Indexed in parallel with heroPosTweens: index 0 is the left anchor's tween, index 1 the
    /// right one, as built in Awake.
    /// </summary>
    List<bool> heroPosTweenForwarding = new List<bool>();
    /// <summary>
    /// Starting local x of each anchor's parent, recorded in Awake and written back before each
    /// slide-in so the tween always begins from the same spot.
    /// </summary>
    List<float> heroInitPosList = new List<float>();
    /// <summary>
    /// Anchor whose hero tween is currently played forward (on screen); NoActiveIndex when neither
    /// side is shown.
    /// </summary>
    int activeAnchorIndex = NoActiveIndex;
    static readonly Dictionary<int, string> AnimationTypeNameMap = new Dictionary<int, string>();
    #endregion

    #region Control flow instance variables
    int modelNumToLoad;
    /// <summary>
    /// Anchor whose subtitle group is visible. It is separate from activeAnchorIndex because the
    /// subtitle switches before the hero slide finishes.
    /// </summary>
    int anchorIndex = NoActiveIndex;
    bool lineDisplayDone = false;
	/// <summary>
	/// Set by OnTouchOnScreen and polled by ScenarioCoroutine to advance to the next line.
	/// </summary>
	bool lineToRenew = false;
	/// <summary>
	/// Keeps a second fade-in completion from starting a parallel ScenarioCoroutine while one is
	/// running.
	/// </summary>
	bool inCoroutine = false;
	string playerHeroName = string.Empty;
	string lastPlayedSoundName;
	#endregion

	#region Audio
	/// <summary>
	/// Keyed by VoiceMapIndex(scenario, line sequence), which packs both ids into one long.
	/// </summary>
	static readonly Dictionary<long, AudioResources> ScenarioVoiceMap = new Dictionary<long, AudioResources>();
	#endregion

	static ScenarioFrameWrapper()
	{
		AnimationTypeNameMap[IdleAnimationIndex] = "idle";
		AnimationTypeNameMap[2] = "attack";
		AnimationTypeNameMap[3] = "critical";
		AnimationTypeNameMap[4] = "play";

		ScenarioVoiceMap[VoiceMapIndex(74000001, 1)] = AudioResources.LIUYAN_1;
		ScenarioVoiceMap[VoiceMapIndex(74000001, 2)] = AudioResources.LIUYAN_2;
		ScenarioVoiceMap[VoiceMapIndex(74000001, 3)] = AudioResources.LIUYAN_3;
	}

	static AudioResources? QueryVoiceResource(int scenarioID, int seqID)
	{
		return null;
	}

	/// <summary>
	/// Puts seqID in the high 32 bits and scenarioID in the low bits, e.g. seqID 1 and scenarioID 5
	/// give 4294967296 | 5 = 4294967301.
	/// </summary>
	static long VoiceMapIndex(int scenarioID, int seqID)
	{
		return ((long)seqID << 32) | scenarioID;
	}

	void Awake()
	{
        // An XData component on the same object, when present, supplies all serialized references
        // and the enabled state, replacing anything set on this script.
        XDataScenarioFrameWrapper comp = gameObject.GetComponent<XDataScenarioFrameWrapper>();
        if (comp != null)
        {
            this.enabled = comp.enabled;
            NPCSubtitleGroups = comp.NPCSubtitleGroups;
            NPCTitleLabels = comp.NPCTitleLabels;
            // The effects array is rebuilt so each entry is a TypewritterLabelEffect on the
            // referenced object, reusing an existing one or adding one; null entries stay null.
            NPCLabelEffects = new TypewritterLabelEffect[comp.NPCLabelEffects.Length];
            for (int i = 0; i < comp.NPCLabelEffects.Length; i++)
            {
                if (comp.NPCLabelEffects[i] != null)
                {
                    // Ends in the null check below; an existing effect on the referenced object is
                    // reused before a new one is added.
                    NPCLabelEffects[i] = comp.NPCLabelEffects[i].gameObject.GetComponent<TypewritterLabelEffect>();
                    if (NPCLabelEffects[i] == null)
                    {
                        NPCLabelEffects[i] = comp.NPCLabelEffects[i].gameObject.AddComponent<TypewritterLabelEffect>();
                    }
                }
            }
            IndicatorObjs = comp.IndicatorObjs;
            BlackNPCLineLabel = comp.BlackNPCLineLabel;
            NPCLeftAnchor = comp.NPCLeftAnchor;
            NPCRightAnchor = comp.NPCRightAnchor;
        }

        // Each anchor slides through a UITweener on its parent, so NPCLeftAnchor and
        // NPCRightAnchor must both have parents carrying one.
        heroPosTweens.Add(NPCLeftAnchor.parent.GetComponent<UITweener>());
        heroPosTweens.Add(NPCRightAnchor.parent.GetComponent<UITweener>());
        heroPosTweenForwarding.Add(true);
        heroPosTweenForwarding.Add(true);
        // Captured before any tween runs, so these are the layout positions that
        // ResetHeroAnchorPos and SwitchInHero restore.
        heroInitPosList.Add(heroPosTweens[0].transform.localPosition.x);
        heroInitPosList.Add(heroPosTweens[1].transform.localPosition.x);

				inCoroutine = false;
	}

	void OnEnable()
	{
		ResetHeroAnchorPos();
	}

    void Start()
    {
        // On flagged devices every typewriter effect is slowed to CharDelayOnPoorDevice;
        // NPCLabelEffects must then contain no null entries.
        if (DeviceUtil.IsUILabelMissingTextDevice())
        {
            foreach (var labelEffect in NPCLabelEffects)
            {
                labelEffect.CharDelay = CharDelayOnPoorDevice;
            }
        }
    }

    /// <summary>
    /// Rewinds both hero tweens toward their start and restores each anchor's recorded x while
    /// keeping the current y and z, then marks no anchor as active.
    /// </summary>
    void ResetHeroAnchorPos()
    {
        for (int i = 0; i < heroPosTweens.Count; i++)
        {
            var backupPos = heroPosTweens[i].transform.localPosition;
            // ResetToBeginning followed by PlayReverse leaves the tween at its "from" end; the x
            // is then overwritten explicitly in case the tween moved it.
            heroPosTweens[i].ResetToBeginning();
            heroPosTweens[i].PlayReverse();
            heroPosTweenForwarding[i] = true;
            heroPosTweens[i].transform.localPosition = new Vector3(heroInitPosList[i], backupPos.y, backupPos.z);
        }
        activeAnchorIndex = NoActiveIndex;
    }

	/// <summary>
	/// Entry point for a scene: stores the config, clears all labels, typewriters, subtitle groups
	/// and indicators, rewinds the anchors, then starts loading. Nothing plays until loading
	/// finishes and the fade-in completes.
	/// </summary>
	public void StartScenario(ScenarioConfig config)
    {
        this.config = config;
        playerHeroName = string.Empty;
        activeTalkerObj = null;
        inCoroutine = false;

        BlackNPCLineLabel.text = string.Empty;
        foreach (var effect in NPCLabelEffects)
        {
            effect.Reset();
        }
        foreach (var labels in NPCTitleLabels)
        {
            labels.text = string.Empty;
        }
        foreach (var group in NPCSubtitleGroups)
        {
            group.gameObject.SetActive(false);
        }
        SetIndicatorsActive(false);
        ResetHeroAnchorPos();

        // Must come last, because LoadResources can start the fade-in at once when no line needs a
        // model.
        LoadResources();
    }

    void StartFadeInAnimation()
    {
        Logger.Log("Start Fade In Animation...");
        isFadingOut = false;
        // Includes inactive children, so group-1 tweens on hidden objects also play.
        transform.GetComponentsInChildren<UITweener>(true).ToList()
            .Where(e => e.tweenGroup == FadeInOutTweenGroup).ToList().
			ForEach(e => { e.PlayForward(); });
    }

    void StartFadeOutAnimation()
    {
        transform.GetComponentsInChildren<UITweener>(true).ToList()
            .Where(e => e.tweenGroup == FadeInOutTweenGroup).ToList()
			.ForEach(e => { e.PlayReverse(); });
    }

    /// <summary>
    /// Clears the current line's text and slides out the visible hero. Setting isFadingOut before
    /// the fade-out makes OnFadeInOutFinish close the frame rather than restart the coroutine.
    /// </summary>
    void OnSkipBtn()
	{
		if (anchorIndex != NoActiveIndex)
			NPCLabelEffects[anchorIndex].ShowText(string.Empty);
        if (activeAnchorIndex != NoActiveIndex)
        {
            heroPosTweens[activeAnchorIndex].PlayReverse();
        }
        isFadingOut = true;
        StartFadeOutAnimation();

        // |GameTracker| analytics event record logic.
        if (LittleEmpire2.App.Game.NeedCg)
    		LittleEmpire2.Log.GameTracker.Instance.Track("ScenarioStep", activeAnchorIndex.ToString());
	}

    /// <summary>
    /// Callback when fade in/out animation finished.
    /// </summary>
    public void OnFadeInOutFinish()
    {
        // The same callback ends both fades; isFadingOut decides which fade just finished. A
        // finished fade-in starts the coroutine only while this object is active in the hierarchy,
        // since StartCoroutine needs that.
        if (isFadingOut)
        {
            FinishScenario();
        }
        else if (gameObject.activeInHierarchy)
        {
            Logger.Log("Starting scenario coroutine.");
            StartCoroutine(ScenarioCoroutine());
        }
    }

    void FinishScenario()
    {
        var frame = (ScenarioFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ScenarioFrame);
        frame.OnCloseBtn(null);
    }

    /// <summary>
    /// Clears both anchors and all caches, then queues a model and texture load for every line that
    /// has a talker. modelNumToLoad counts the queued lines; OnResourcePiecesReady decrements it
    /// and fades in at zero.
    /// </summary>
    void LoadResources()
    {
        NPCLeftAnchor.gameObject.RemoveAllChildren();
        NPCRightAnchor.gameObject.RemoveAllChildren();

        resourcePieces.Clear();
		talkerObjs.Clear();
        modelNumToLoad = 0;
        // Lines are looked up with keys 1 through Count, so the config keys its lines by serial
        // number starting at 1.
        for (int i = 1; i <= config.ScenarioLines.Count; i++)
        {
            var lineConfig = config.ScenarioLines[i];
            if (lineConfig.TalkerType == ScenarioConfig.PBInterlocutorType.Player)
            {
                // A null result from QueryFirstSuitableHero leaves this line without a model.
                var heroConf = QueryFirstSuitableHero();
                if (heroConf == null)
                {
                    continue;
                }
				playerHeroName = MultilanguageMgr.GetMutiText(heroConf.nameId);
                Logger.Log("#" + i + "Loading player resource, model: " + heroConf.model
                    + ", texture: " + heroConf.texture);
                // Player lines use the first suitable hero's own model and texture. playerHeroName
                // ends up holding the name from the last player line processed.
                modelNumToLoad++;
                LoadHeroResource(i, heroConf.model, heroConf.texture, lineConfig, heroConf);
                continue;
            }

            if (lineConfig.RoldID == 0)
            {
                // If RoleID isn't set, the display won't need mesh and texture resources.
                continue;
            }

            var warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(lineConfig.RoldID);
            modelNumToLoad++;
            LoadHeroResource(i, lineConfig.ModelID, lineConfig.TextureID, lineConfig, warriorConf);
        }

        // With no models to load, no callback would ever decrement the counter, so the fade-in
        // starts here directly.
        if (modelNumToLoad == 0)
        {
            StartFadeInAnimation();
        }
    }

    /// <summary>
    /// Returns the config of the first hero in the carried-heroes collection. If there is none, it
    /// falls back to the first hero in the user's view data; it returns null when both are empty.
    /// </summary>
    public static config.PBWarriorItemConf QueryFirstSuitableHero()
    {
        var carriedWarriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        config.PBWarriorItemConf heroConf = null;
        // The loop exits on its first pass, so only the first carried hero is ever considered.
        foreach (var heroGid in carriedWarriorDataSys.CarryedHeros)
        {
            heroConf = App.Game.ConfigureMgr.GetHeroConf(heroGid);
            break;
        }
        if (heroConf == null)
        {
            LittleEmpire2.GameLogic.DataSystem.DataSysUser userDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
            PBViewHero hero = null;
            if (userDataSys.ViewUser.heroes.Count > 0)
            {
                hero = userDataSys.ViewUser.heroes[0];
            }
            Logger.LogYellow("No hero on battle, fallback to pick an offline hero w/ ID: " + (hero != null ? hero.id.ToString() : "none"));
            if (hero != null)
            {
                heroConf = LittleEmpire2.App.Game.ConfigureMgr.GetHeroConf(hero.id);
            }
            else
            {
                Logger.LogWarning("No hero found for current player.");
            }
        }
        Logger.LogYellow("First queried hero ID: " + (heroConf != null ? heroConf.gid.ToString() : "none"));
        return heroConf;
    }

    void LoadHeroResource(int lineSeqNum, 
        string modelID, string textureID, ScenarioLineConfig lineConfig, config.PBWarriorItemConf warriorConf)
    {
        // Both loads report into the same ResourcePieces entry, in either order, and each calls
        // OnResourcePiecesReady; only the call that finds both pieces present builds the model.
        LittleEmpire2.App.ResourceMgr.GetAsset(modelID + ".prefab", modelID + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener((UnityEngine.Object obj, System.String str) =>
        {
            EnsurePieceItemForIndex(lineSeqNum).MeshRes = obj;
            OnResourcePiecesReady(lineSeqNum, lineConfig, warriorConf);
        }), false);
        // The texture bundle name comes from the first 13 characters of textureID, so a shorter id
        // throws ArgumentOutOfRangeException.
        string subfolderName = textureID.Substring(0, 13);
        LittleEmpire2.App.ResourceMgr.GetAsset(textureID + ".png", subfolderName + "_tex", new LittleEmpire2.Base.ResMgr.ResListener((UnityEngine.Object obj, System.String str) =>
        {
            EnsurePieceItemForIndex(lineSeqNum).TextureRes = obj;
            OnResourcePiecesReady(lineSeqNum, lineConfig, warriorConf);
        }), false);
    }

    /// <summary>
    /// Creates the entry on first use, so whichever of the mesh or texture callbacks arrives first
    /// allocates it.
    /// </summary>
    ResourcePieces EnsurePieceItemForIndex(int index)
    {
        if (!resourcePieces.ContainsKey(index))
        {
            resourcePieces[index] = new ResourcePieces();
        }
        return resourcePieces[index];
    }

    /// <summary>
    /// Builds the talker model once both of its resources are in. It instantiates the mesh, places
    /// it from the warrior's dialog transform values (or identity when warriorConf is null), sets
    /// the material for the current game state, and registers the model by serial number. Finally
    /// it decrements the pending count.
    /// </summary>
    void OnResourcePiecesReady(int index, ScenarioLineConfig lineConfig, config.PBWarriorItemConf warriorConf)
    {
        // Returns quietly while IsReady is false, so the first of the two callbacks does nothing
        // here.
        var item = resourcePieces[index];
        if (item.IsReady)
        {
            var go = UnityEngine.Object.Instantiate(item.MeshRes) as GameObject;
            Logger.Log("NPC #" + index + ", model: " + lineConfig.ModelID + ", type: " +
                lineConfig.TalkerType.ToString());
            Vector3 position;
            Quaternion rotation;
            Vector3 scale;
            if (warriorConf != null)
            {
                position = new Vector3(warriorConf.dialogPosX, warriorConf.dialogPosY, warriorConf.dialogPosZ);
                rotation = Quaternion.Euler(warriorConf.dialogRotX, warriorConf.dialogRotY, warriorConf.dialogRotZ);
                scale = new Vector3(warriorConf.dialogScale, warriorConf.dialogScale, warriorConf.dialogScale);
            }
            else
            {
                position = Vector3.zero;
                rotation = Quaternion.identity;
                scale = Vector3.one;
            }
            // NPCs stand on the right, so the configured x offset and y rotation are mirrored: a
            // dialogPosX of 10 becomes -10, and a y rotation of 30 degrees becomes -30.
            if (lineConfig.TalkerType == ScenarioConfig.PBInterlocutorType.NPC)
            {
                position.x = -position.x;
                var e = rotation.eulerAngles;
                e.y = -e.y;
                rotation = Quaternion.Euler(e);
            }

            // Both branches negate z scale, and NPCs also negate x scale, which mirrors the model
            // for the right side; both add -80 on z to the configured position.
            if (lineConfig.TalkerType == ScenarioConfig.PBInterlocutorType.NPC)
            {
                go.transform.localScale = new Vector3(-scale.x, scale.y, -scale.z);
                go.transform.localRotation = Quaternion.Euler(go.transform.localEulerAngles + rotation.eulerAngles);
                go.transform.parent = NPCRightAnchor.transform;
                go.transform.localPosition = new Vector3(0, 0, -80) + position;
            }
            else
            {
                go.transform.localScale = new Vector3(scale.x, scale.y, -scale.z);
                go.transform.localRotation = Quaternion.Euler(go.transform.localEulerAngles + rotation.eulerAngles);
                go.transform.parent = NPCLeftAnchor.transform;
                go.transform.localPosition = new Vector3(0, 0, -80) + position;
            }

			// Keyed by SerialNumber, which EnableTalker later matches against the seqNum passed
			// from the coroutine.
			talkerObjs[lineConfig.SerialNumber] = go;

            var texture = item.TextureRes as Texture;
            var renderer = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (renderer != null)
            {
                // Only the Battle3DState and BuildingState game states swap the shader and
                // texture; in any other state the mesh keeps the materials it was loaded with.
                if (App.Game.GameStateMgr.ActiveState is Battle3DState)
                {
                    MaterialModifier.ModifySkinnedMeshMaterial(go, material =>
                    {
                        // NOTE Because the move3d shader doesn't work properly, we need to 
                        // use this as a temporary way of adding light effect to the character.
                        material.shader = Shader.Find("Mobile/Diffuse");
                        material.mainTexture = texture;
                    });
                } else if (App.Game.GameStateMgr.ActiveState is BuildingState)
                {
                    MaterialModifier.ModifySkinnedMeshMaterial(go, material =>
                    {
                        material.shader = Shader.Find("Self-Illumin/Diffuse");
                        material.mainTexture = texture;
                        material.SetColor("_Color", new Color(0.6f, 0.6f, 0.6f));
                    });
                }
            }
            // warriorConf may be null here, as the transform code above allows.
            if (warriorConf != null)
            {
                LogicObjFactory.SuitWarriorEffect(go, warriorConf.effectDetailList);
            }

            // Non-NPC talkers are checked against the player's owned hero with the same gid; such
            // a hero with skill3Gid 40000223 and skill3Level not -1 gets its model scaled up by
            // 1.3.
            if (lineConfig.TalkerType != ScenarioConfig.PBInterlocutorType.NPC)
            {
                    var heroDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR)
                        as DataSysWarrior;

                    var hero = heroDataSys.GetHeroWithSameGid(warriorConf.gid);

                    if (hero != null && hero.skill3Gid == 40000223 && hero.skill3Level != -1)
                    {
                        go.transform.localScale *= 1.3f;
                    }
            }

            // Models go to the GUI layer and start hidden; EnableTalker activates the one for the
            // current line.
            go.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
            go.SetActive(false);

			// The fade-in starts only when the last pending line finishes loading, e.g. with three
			// lines queued the third completion brings 3 down to 0.
			if ((--modelNumToLoad) == 0)
			{
				StartFadeInAnimation();
			}
		}
	}

	/// <summary>
	/// Switches the visible subtitle group when the anchor changes, hiding the previous one unless
	/// it was NoActiveIndex; an unchanged index does nothing.
	/// </summary>
	void SetAnchorIndex(int index)
	{
		if (anchorIndex != index)
		{
			if (anchorIndex != NoActiveIndex)
			{
				NPCSubtitleGroups[anchorIndex].gameObject.SetActive(false);
			}
			NPCSubtitleGroups[index].gameObject.SetActive(true);
			anchorIndex = index;
		}
	}

	void SetIndicatorsActive(bool active)
	{
		foreach (var obj in IndicatorObjs)
		{
			obj.SetActive(active);
		}
	}

	/// <summary>
	/// Runs the dialogue one line at a time, waiting on asynchronous signals: lineDisplayDone is
	/// set by the typewriter callback, and lineToRenew by OnTouchOnScreen. After the last line it
	/// slides the hero out, sets isFadingOut and fades out, so OnFadeInOutFinish then closes the
	/// frame.
	/// </summary>
	IEnumerator ScenarioCoroutine()
	{
		if (!inCoroutine)
		{
			inCoroutine = true;
            // The reset makes SetAnchorIndex treat the first line's anchor as a change and show
            // its subtitle group.
            anchorIndex = NoActiveIndex; // So it get selected anyway.
            int previousHeroGid = -1;
            // The 0.5 second pause comes before the first line slides in.
            yield return new WaitForSeconds(0.5f);
            for (int i = 1; i <= config.ScenarioLines.Count; i++)
			{
				var lineConfig = config.ScenarioLines[i];
				// NPC appears on the right.
				int nextAnchorIndex = lineConfig.TalkerType == ScenarioConfig.PBInterlocutorType.NPC ? 1 : 0;
				// Anchor 0 is the left (player) side and 1 the right (NPC) side, matching the
				// order of heroPosTweens.
				NPCTitleLabels[nextAnchorIndex].text = string.Empty;
				SetAnchorIndex(nextAnchorIndex);
				NPCLabelEffects[anchorIndex].Reset();
				BlackNPCLineLabel.text = string.Empty;
                // Passes true for isSameHero only when this line's RoldID equals the previous one,
                // which skips the slide-out and slide-in for consecutive lines by the same role.
                yield return StartCoroutine(SwitchInHero(anchorIndex, lineConfig.SerialNumber, 
                    previousHeroGid != -1 && previousHeroGid == lineConfig.RoldID));
                yield return null;
                previousHeroGid = lineConfig.RoldID;
                if (lineConfig.TalkerType == ScenarioConfig.PBInterlocutorType.Player)
                {
                    // For Player, player's name.
                    NPCTitleLabels[anchorIndex].text = playerHeroName + ":";
                }
                else
                {
                    NPCTitleLabels[anchorIndex].text = string.IsNullOrEmpty(lineConfig.TalkerID) ?
                        string.Empty : (MultilanguageMgr.GetMutiText(lineConfig.TalkerID) + ":");
                }
                yield return new WaitForSeconds(0.5f);
                DisableInactiveTalker();
				// AnimationType must be a key of AnimationTypeNameMap (1 to 4), or the lookups
				// below throw; idle (1) plays nothing extra.
				if (lineConfig.AnimationType != IdleAnimationIndex && activeTalkerObj != null)
				{
					// Play animation.
					Logger.Log("Start playing non-idle animation: " + AnimationTypeNameMap[lineConfig.AnimationType]);
					var anim = activeTalkerObj.GetComponent<Animator>();
                    // Fires the mapped trigger if the Animator declares it, otherwise "attack01"
                    // if that exists, then adds PlayAniQueued with "idle" and 1.5.
                    if (anim.parameters.Any(p => p.name == AnimationTypeNameMap[lineConfig.AnimationType]))
                    {
                        anim.SetTrigger(AnimationTypeNameMap[lineConfig.AnimationType]);
                    }
                    else if (anim.parameters.Any(p => p.name == "attack01"))
                    {
                        anim.SetTrigger("attack01");
                    }
                    var script = activeTalkerObj.AddComponent<PlayAniQueued>();
					script.Launch("idle", 1.5f);
				}

				#region Dialog sound playback.
				Logger.LogCyan("Scenario ID: " + config.ScenarioID + ", index: " + i);
				var audioRes = QueryVoiceResource(config.ScenarioID, i);
				if (audioRes.HasValue)
				{
					Logger.LogCyan("Queried sound to play: " + audioRes.Value);
					if (lastPlayedSoundName != null)
					{
						LittleEmpire2.App.SoundMgr.Stop(lastPlayedSoundName);
					}

					LittleEmpire2.App.SoundMgr.Play(audioRes.Value, false);
					lastPlayedSoundName = audioRes.Value.ToString();
				}
				#endregion

				// Cleared before ShowText so that a completion from an earlier line cannot end
				// this wait.
				lineDisplayDone = false;
                string lineText = MultilanguageMgr.GetMutiText(lineConfig.DialogID);
                NPCLabelEffects[anchorIndex].ShowText(lineText, () =>
				{
					Logger.Log("Line done callback.");
					lineDisplayDone = true;
				});
				BlackNPCLineLabel.text = lineText;
				while (!lineDisplayDone)
				{
					yield return new WaitForSeconds(0.1f);
				}
			
				// Indicators are shown only while the full line is up and the scene is waiting for
				// a touch to continue.
				SetIndicatorsActive(true);
				lineToRenew = false;
				while (!lineToRenew)
				{
					yield return new WaitForSeconds(0.1f);
				}
				SetIndicatorsActive(false);
			}
			NPCLabelEffects[anchorIndex].Reset();
			NPCTitleLabels[anchorIndex].text = string.Empty;
            BlackNPCLineLabel.text = string.Empty;
            // Set before the final fade-out, so the fade's completion closes the frame instead of
            // starting another run.
            isFadingOut = true;
            // Index NoActiveIndex slides out the active hero and clears activeTalkerObj without
            // enabling anyone.
            yield return StartCoroutine(SwitchInHero(NoActiveIndex, 0, false));
			StartFadeOutAnimation();

			inCoroutine = false;
		}
    }

    /// <summary>
    /// Returns max(TotalDraftTime × 0.8, 1.3) for the current typewriter, e.g. 2 s gives 1.6 and 1
    /// s gives 1.3; it is 0 when no anchor is set.
    /// </summary>
    float GetCurrentLineWholeTextDuration()
    {
        return anchorIndex != NoActiveIndex ? (Mathf.Max(NPCLabelEffects[anchorIndex].TotalDraftTime * WaitDurationFactor, 1.3f))
            : 0;
    }

    /// <summary>
    /// The first touch on a line still typing jumps it to the end; a touch after that advances the
    /// coroutine to the next line.
    /// </summary>
    public void OnTouchOnScreen()
    {
        if (anchorIndex != NoActiveIndex && !NPCLabelEffects[anchorIndex].IsDone())
        {
            NPCLabelEffects[anchorIndex].JumpToEnd();
        }
        else
        {
            lineToRenew = true;
        }
    }

	/// <summary>
	/// Activates only the model whose serial number matches and records it as activeTalkerObj,
	/// leaving it null when none matches. Every registered talker, hidden ones included, gets the
	/// idle trigger; each one needs an Animator.
	/// </summary>
	void EnableTalker(int seqNum)
	{
		Logger.Log("Enable Talker, Seq: " + seqNum);
		activeTalkerObj = null;
		foreach (var pair in talkerObjs)
		{
			if (pair.Key == seqNum)
			{
				pair.Value.SetActive(true);
				activeTalkerObj = pair.Value;
            }
			var anim = pair.Value.GetComponent<Animator>();
			anim.SetTrigger(AnimationTypeNameMap[IdleAnimationIndex]);
        }
    }

	/// <summary>
	/// Hides every registered talker except activeTalkerObj, so when activeTalkerObj is null all
	/// are hidden.
	/// </summary>
	void DisableInactiveTalker()
	{
		foreach (var pair in talkerObjs)
        {
            if (pair.Value != activeTalkerObj)
            {
                pair.Value.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Moving to a different anchor slides the old side out and the new side in from its recorded
	/// x. Staying on the same anchor with a different role replays a slide-out, a short wait, a
	/// talker swap and a slide-in. The same anchor with the same role does nothing.
	/// </summary>
	IEnumerator SwitchInHero(int index, int seqNum, bool isSameHero)
    {
        if (activeAnchorIndex != index)
        {
            if (activeAnchorIndex != NoActiveIndex)
            {
                Logger.Log("Play switching out animation for index: " + activeAnchorIndex + " (Seq: #" + seqNum + ")");
                heroPosTweens[activeAnchorIndex].PlayReverse();
                heroPosTweenForwarding[activeAnchorIndex] = false;
            }

            // The new talker is enabled before its anchor slides in, so the model is visible
            // during the tween.
            if (index != NoActiveIndex)
            {
                EnableTalker(seqNum);

                Logger.Log("Play switching in animation for index: " + index + " (Seq: #" + seqNum + ")");
                var localPos = heroPosTweens[index].transform.localPosition;
                heroPosTweens[index].transform.localPosition = new Vector3(
                    heroInitPosList[index], localPos.y, localPos.z);
                heroPosTweens[index].PlayForward();
                heroPosTweenForwarding[index] = true;
            }
            else
            {
				activeTalkerObj = null;
			}

            activeAnchorIndex = index;
        }
        // Same NPC talking continously, no switch animation needed.
        else if (!isSameHero)
        {
            // Skipped when isSameHero is true, so a role that speaks twice in a row stays on
            // screen.
            heroPosTweens[index].PlayReverse();
            yield return StartCoroutine(WaitForSecondsOrTouch(0.5f));
            EnableTalker(seqNum);
			DisableInactiveTalker();
			heroPosTweens[index].PlayForward();
        }
    }

    /// <summary>
    /// Waits until roughly the given seconds pass or the user touches or holds the mouse, checking
    /// once per frame.
    /// </summary>
    IEnumerator WaitForSecondsOrTouch(float seconds)
    {
        yield return null; // NOTE Always yield for 1 frame.
        // At 60 fps a 0.5 second wait lasts about 30 frames; a held left mouse button or any touch
        // ends it early.
        while ((seconds -= Time.deltaTime) > 0 
            && !Input.GetMouseButton(0) && Input.touchCount == 0)
        {
            yield return null;
        }
    }
}
