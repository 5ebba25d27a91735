/*
 * Builds the adventure world. When enabled with nothing loaded, it puts island model groups under
 * WorldTransform one per frame, starting from the player's island and alternating right and left
 * outward, then loads a shared art model group and the lightmaps. Each island's renderers receive
 * a lightmap index and scale-offset from IslandLightmapSettings. Lightmap textures arrive through
 * resource manager callbacks and are installed into LightmapSettings only once all of them have
 * arrived. OnDisable destroys the instantiated groups, so the next enable loads everything again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;
using LittleEmpire2;

public partial class AdventureHost : MonoBehaviour
{
    /// <summary>
    /// Lightmap slot and the value for the renderer's lightmapScaleOffset, applied to every
    /// renderer of one island.
    /// </summary>
    private class LightmapSetting
    {
        public int      Index;
        public Vector4  ScaleOffset;
        
        public LightmapSetting(int index, Vector4 scaleOffset)
        {
            Index = index;
            ScaleOffset = scaleOffset;
        }
    }

    public Transform    WorldTransform;

    /// <summary>
    /// LoadLightmaps fills this with placeholders so that callbacks can write to it by index.
    /// </summary>
    private List<LightmapData> lightmaps = new List<LightmapData>(LightmapCount);
        
    /// <summary>
    /// Every instantiated group, including the art models. OnDisable destroys them all.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    /// <summary>
    /// Indexed by island index; entry i lights model group G(i+1).
    /// </summary>
    private LightmapSetting[] IslandLightmapSettings = new []
    {
        new LightmapSetting(0, new Vector4(1, 0.9702541f, 0, 0)),   // Island #000
        new LightmapSetting(1, new Vector4(0.9570688f, 0.996016f, 0, 0)),   // Island #001
        new LightmapSetting(2, new Vector4(1, 0.9755237f, 0, 0)),   // Island #002
        new LightmapSetting(3, new Vector4(0.9042949f, 0.996016f, 0, 0)),   // Island #003
        new LightmapSetting(4, new Vector4(0.996016f, 0.9606258f, 0, 0)),   // Island #004
        new LightmapSetting(5, new Vector4(0.9512142f, 1, 0, 0)),   // Island #005
        new LightmapSetting(6, new Vector4(0.996016f, 0.9453295f, 0, 0)),   // Island #006
        new LightmapSetting(7, new Vector4(0.9736873f, 0.996016f, 0, 0)),   // Island #007
        new LightmapSetting(8, new Vector4(0.996016f, 0.9394321f, 0, 0)),   // Island #008
        new LightmapSetting(9, new Vector4(1, 0.9962149f, 0, 0)),   // Island #009
    };

	private void OnEnable()
	{
	    // Loads only when nothing is loaded. OnDisable empties the list, so every re-enable
	    // reloads.
	    if (items.Count == 0)
	    {
	        StartCoroutine(LoadModels());
	    }
	}
  
    private void OnDisable()
    {
        foreach (var item in items)
        {
            Destroy(item);
        }
        
        items.Clear();
    }
    
    private const string    ModelGroupPrefix = "G";
    private const string    PrefabFolderPath = "Adventure/Prefabs/";
    private const string    PostLoadModelGroupPath = PrefabFolderPath + "ArtModels";
    private const int       ModelGroupCount = 10;

    private const string    LightmapNameTemplate = "LightmapFar-Adventure-{0}.exr";
    private const int       LightmapCount = 11;

    public static string GetModelGroupPath(int index)
    {
        // For example, index 0 gives "Adventure/Prefabs/G1".
        return PrefabFolderPath + ModelGroupPrefix + (index + 1);
    }

    private static string GenLightmapName(int index)
    {
        // Lowercased: index 3 gives "lightmapfar-adventure-3.exr".
        return string.Format(LightmapNameTemplate, index).ToLower();
    }
    
    private IEnumerator LoadLightmaps()
    {
        yield return null;
        
        // Pre-filling with nulls lets callbacks assign slots in any order.
        lightmaps.Clear();
        for (int i = 0; i < LightmapCount; i++)
        {
            lightmaps.Add(null);
        }

        int loadedCount = 0;
        
        for (int i = 0; i < LightmapCount; i++)
		{
            LittleEmpire2.App.ResourceMgr.GetAsset(GenLightmapName(i), "lightmap_adventure", new LittleEmpire2.Base.ResMgr.ResListener((UnityEngine.Object obj, string param) =>
            {
                var tex = obj as Texture2D;
                var data = new LightmapData();
                data.lightmapFar = tex;
                // param is the index string given to the listener, so each texture lands in its
                // own slot whatever order the loads finish in.
                lightmaps[int.Parse(param)] = data;
                
                // loadedCount reaches LightmapCount only in the last callback, so the array is
                // installed once, with every slot filled.
                if (++loadedCount >= LightmapCount)
                {
                    lightmaps[1] = lightmaps[0]; // Island 1 lightmap error.

                    LightmapSettings.lightmaps = lightmaps.ToArray();
                }
            }, i.ToString()), false, 0, 0);
        }
	}
    
    /// <summary>
    /// Priority order: a pending normal-mode level parameter, which is consumed; then the stored
    /// CurrentIslandIndex; then the island of the newest open instance.
    /// </summary>
    public static int GetFirstLoadIslandIndex()
    {
        int firstLoadIslandIndex;
        if (LittleEmpire2.GameLogic.GameState.AdventureChapterStateParam.CurrentParam != null
            && LittleEmpire2.GameLogic.GameState.AdventureChapterStateParam.CurrentParam.LevelID > 0
            && LittleEmpire2.GameLogic.GameState.AdventureChapterStateParam.CurrentParam.Mode == LittleEmpire2.GameLogic.GameState.AdventureChapterState.AdventureMode.Normal)
        {
            var mgr = App.Game.ConfigureMgr.InstanceConfMgr;
            firstLoadIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndex(mgr.GetInstanceIndex(mgr.GetInstanceLevelConfig(LittleEmpire2.GameLogic.GameState.AdventureChapterStateParam.CurrentParam.LevelID).InstanceID));
            // Reset so the parameter affects only one load.
            LittleEmpire2.GameLogic.GameState.AdventureChapterStateParam.ResetCurrentParam();
        }
        else if (LittleEmpire2.GameLogic.GameState.AdventureChapterState.CurrentIslandIndex != null)
        {
            firstLoadIslandIndex = (int)LittleEmpire2.GameLogic.GameState.AdventureChapterState.CurrentIslandIndex;
        }
        else
        {
            var dataAdventure = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ADVENTURE) as LittleEmpire2.GameLogic.DataSystem.DataSysAdventure;
            // The first locked index minus one is the newest open instance; for example, a first
            // locked index of 5 uses instance 4's island.
            firstLoadIslandIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetIslandIndex(dataAdventure.GetFirstLockedInstanceIndex() - 1);
        }

        return firstLoadIslandIndex;
    }

    private List<int> GenLoadSequence()
    {
        // Load start from the position the player located.
        List<int> sequence = new List<int>(ModelGroupCount);

        var firstLoadIslandIndex = GetFirstLoadIslandIndex();
        sequence.Add(firstLoadIslandIndex);

        // Alternates outward from the start island and skips indices outside 0 to 9. For example,
        // start 3 gives 3, 4, 2, 5, 1, 6, 0, 7, 8, 9.
        int next = 1;
        while (sequence.Count < ModelGroupCount)
        {
            {
                var right = firstLoadIslandIndex + next;
                if (right < ModelGroupCount)
                {
                    sequence.Add(right);
                }
            }

            {
                var left = firstLoadIslandIndex - next;
                if (left >= 0)
                {
                    sequence.Add(left);
                }
            }

            next++;
        }

        // Aggregate without a seed needs at least one element, which the start island guarantees.
        Logger.Log("Load Seq: " + sequence.Select(e => e.ToString()).Aggregate((a, b) => a + ", " + b));

        return sequence;
    }

    /// <summary>
    /// Puts the island model groups under WorldTransform, one a frame in GenLoadSequence order so
    /// the player's island shows first, each lit by its IslandLightmapSettings entry; then the
    /// shared art models and the lightmaps they all use.
    /// </summary>
    private IEnumerator LoadModels()
    {
        foreach (int index in GenLoadSequence())
        {
            // Yielding before each load spreads the instantiations over frames, one group per
            // frame.
            yield return null;
            GameObject group = LoadModelGroup(GetModelGroupPath(index));
            // Missing prefabs are skipped, and groups whose index has no settings entry keep their
            // own lightmap data.
            if (group != null && index < IslandLightmapSettings.Length)
            {
                foreach (Renderer renderer in group.GetComponentsInChildren<Renderer>(true))
                {
                    renderer.lightmapIndex = IslandLightmapSettings[index].Index;
                    renderer.lightmapScaleOffset = IslandLightmapSettings[index].ScaleOffset;
                }
            }
        }
        // The art models get no lightmap override. Waiting on LoadLightmaps covers only issuing
        // the requests; installation happens in the last callback.
        LoadModelGroup(PostLoadModelGroupPath);
        yield return StartCoroutine(LoadLightmaps());
    }

    private GameObject LoadModelGroup(string path)
    {
        GameObject prefab = LittleEmpire2.App.ResourceMgr.LoadRes(path) as GameObject;
        if (prefab == null)
        {
            // Returns null so callers skip the missing group instead of failing.
            Logger.LogWarning("Adventure model group not found: " + path);
            return null;
        }
        GameObject group = Instantiate(prefab);
        // Parented under WorldTransform and tracked in items so that OnDisable can destroy it.
        group.transform.parent = WorldTransform;
        items.Add(group);
        return group;
    }

    private void Awake()
    {
        XDataAdventureHost hostData = GetComponent<XDataAdventureHost>();
        if (hostData != null)
        {
            // Copies the data component's enabled state and world root onto this component.
            enabled = hostData.enabled;
            WorldTransform = hostData.WorldTransform;
        }
    }
}
