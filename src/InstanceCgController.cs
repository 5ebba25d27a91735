/*
 * Plays a cutscene from an animated prefab. It spawns the animation and effect prefabs and dresses
 * each named warrior with that warrior's mesh material and textures. It then steps a camera
 * through a list of camera boxes, each a frame range of one shared animation clip. LateUpdate
 * waits until every warrior has loaded, then moves to the next box whenever the clip time passes
 * the current end frame, read at 30 frames per second. It fades in on the first box and fades out
 * after the last, then calls Finish. Start saves the render settings and sets the fog; Finish
 * hands them back, calls OnFinshed and destroys what was spawned.
 */
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

public class InstanceCgController : MonoBehaviour
{
    public float backgroundAudioStartTime = 10f;
    /// <summary>
    /// Used with fogStart and fogEnd, which Start applies to RenderSettings.
    /// </summary>
    private readonly Color fogColor = new Color(0.17254902f, 0.26666668f, 0.36078432f);
    public Camera camera;
    public delegate void OnFinishCallback();
    public OnFinishCallback OnFinshed;
    public string[] cameraBoxeNames;
    private int currentCameraIndex = -1;
    private int deNoisingValueLength = 1;
    private GameObject aniObj;
    private AnimationState currentAniState;
    public GameObject aniPerf;
    private bool audioStarted;
    private GameObject currentCameraBox;
    private GameObject currentCameraTarget;
    public int[] endFrame;
    private bool finished;
    private float fogEnd = 21f;
    private float fogStart = 5f;
    private GameObject fxObj;
    public GameObject fxPerf;
    private int loadedWarriorCount;
    public UIPanel mask;
    private Assets.Scripts.Base.Util.RenderSettingData originRenderSettings = new Assets.Scripts.Base.Util.RenderSettingData();
    public int[] startFrame;
    public int[] warriorGids;
    public string[] warriorNames;

    private void FadeScreen(float progress)
    {
        if (mask != null)
        {
            mask.alpha = progress;
        }
    }

    private void Finish()
    {
        if (OnFinshed != null)
        {
            OnFinshed();
        }
        // Destroy takes effect at the end of the frame, so the cleanup lines below still run.
        Destroy(gameObject);
        if (mask != null)
        {
            Destroy(mask.gameObject);
        }
        Destroy(aniObj);
        Destroy(fxObj);
        // Hands back the render settings that Start saved through Copy.
        originRenderSettings.Paste(null);
        App.SoundMgr.PlayBkMusic(MusicResources.fight);
    }

    private void LateUpdate()
    {
        // Nothing runs until every TextureLoader callback has fired, one per entry in warriorGids.
        if (!this.finished && (this.loadedWarriorCount == this.warriorGids.Length))
        {
            // Counts down from the moment loading completes; with the default of 10, fight music
            // starts 10 s later unless Finish starts it first.
            this.backgroundAudioStartTime -= Time.deltaTime;
            if ((this.backgroundAudioStartTime < 0f) && !this.audioStarted)
            {
                App.SoundMgr.PlayBkMusic(MusicResources.fight);
                this.audioStarted = true;
            }
            // currentAniState is null before the first box, so the first pass moves the index from
            // -1 to 0. An endFrame of 90 moves on once the clip passes 3 s.
            if ((this.currentAniState == null) || (this.currentAniState.time > (this.endFrame[this.currentCameraIndex] / 30f)))
            {
                this.currentCameraIndex++;
                Logger.Log("currentCameraIndex " + this.currentCameraIndex);
                if (this.currentCameraIndex < this.cameraBoxeNames.Length)
                {
                    this.PlayNextCamera();
                    if (this.currentCameraIndex == 0)
                    {
                        this.StartPlay();
                    }
                }
                else
                {
                    this.finished = true;
                    Logger.Log("Finish");
                    // Fades the mask to opaque over 1 s, then calls Finish; setting finished stops
                    // LateUpdate from stepping again.
                    iTween.ValueTo(this.gameObject, iTween.Hash(new object[] { "from", 0f, "to", 1f, "time", 1f, "onupdate", "FadeScreen", "oncomplete", "Finish" }));
                }
            }
            // Runs in LateUpdate, after animation has moved the box, so the camera follows the
            // box's current position and aims at its target.
            if (this.currentCameraTarget != null)
            {
                this.camera.transform.position = this.currentCameraBox.transform.position;
                this.camera.transform.LookAt(this.currentCameraTarget.transform);
            }
        }
    }

    private void LoadResource()
    {
        this.aniObj = Instantiate(this.aniPerf);
        this.fxObj = Instantiate(this.fxPerf);
        for (int i = 0; i < this.warriorGids.Length; i++)
        {
            // warriorNames and warriorGids are parallel arrays: name i receives the assets of id
            // i.
            GameObject goToAttach = this.aniObj.transform.FindChild(this.warriorNames[i]).gameObject;
            new TextureLoader(this.warriorGids[i], goToAttach, delegate
            {
                this.loadedWarriorCount++;
            });
        }
    }

    private void PlayNextCamera()
    {
        string name = this.cameraBoxeNames[this.currentCameraIndex];
        this.currentCameraBox = this.aniObj.transform.FindChild(name).gameObject;
        // Each box's target is a sibling named after the box plus ".Target".
        this.currentCameraTarget = this.currentCameraBox.transform.parent.FindChild(name + ".Target").gameObject;
        Animation cameraAnimation = this.currentCameraBox.transform.parent.GetComponent<Animation>();
        // Keeps the animation updating even when its renderers are off-screen.
        cameraAnimation.cullingType = AnimationCullingType.AlwaysAnimate;
        // Only the first box starts "Take 001". Later boxes seek the state stored here to their
        // own startFrame, so every range is read from that one clip.
        if (this.currentCameraIndex == 0)
        {
            this.currentAniState = cameraAnimation["Take 001"];
            cameraAnimation.Play("Take 001");
        }
        this.currentAniState.time = this.startFrame[this.currentCameraIndex] / 30f;
        // Sample applies the pose for the new time at once, before the camera reads the box
        // position.
        cameraAnimation.Sample();
    }

    public void Skip()
    {
        this.Finish();
    }

    private void Start()
    {
        this.LoadResource();
        this.originRenderSettings.Copy();
        RenderSettings.fogColor = this.fogColor;
        RenderSettings.fogStartDistance = this.fogStart;
        RenderSettings.fogEndDistance = this.fogEnd;
    }

    private void StartPlay()
    {
        this.camera.gameObject.SetActive(true);
        // Detaches the animation root and resets its scale so it plays at world scale.
        this.aniObj.transform.parent = null;
        this.aniObj.transform.localScale = Vector3.one;
        // Fades the mask from opaque to clear over 1 s as the first shot begins.
        iTween.ValueTo(this.gameObject, iTween.Hash(new object[] { "from", 1f, "to", 0f, "time", 1f, "onupdate", "FadeScreen" }));
        CGEffectDelayPlayer delayPlayer = this.fxObj.GetComponent<CGEffectDelayPlayer>();
        delayPlayer.start = true;
        App.SoundMgr.Play("cg", false, 2f, false);
    }

    /// <summary>
    /// Requests a warrior's mesh prefab, texture and normal map, and applies them to a GameObject
    /// once all three have arrived, then fires the callback.
    /// </summary>
    private class TextureLoader
    {
        private readonly GameObject go;
        public delegate void CallbackDelegate();

        public readonly CallbackDelegate callback;
        private UnityEngine.Object meshObj;
        private UnityEngine.Object nmlTextureObj;
        private UnityEngine.Object textureObj;

        public TextureLoader(int id, GameObject go, CallbackDelegate callback)
        {
            this.go = go;
            this.callback = callback;
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(id);
            // The first 13 characters of the texture name form the key shared by the texture and
            // its normal map; shorter names throw in Substring.
            string textureKey = warriorConf.texture.Substring(0, 13);
            App.ResourceMgr.GetAsset(warriorConf.model + ".prefab", warriorConf.model + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadMeshPrefab, string.Empty), false, 3, 0);
            App.ResourceMgr.GetAsset(warriorConf.texture + ".png", textureKey + "_tex", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadTexture, string.Empty), false, 3, 0);
            App.ResourceMgr.GetAsset(warriorConf.texture + "_n.tga", textureKey + "_tex", new LittleEmpire2.Base.ResMgr.ResListener(OnLoadNormalTexture, string.Empty), false, 3, 0);
        }

        private void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
        {
            this.meshObj = Obj;
            this.ResReadyNotify();
        }

        private void OnLoadNormalTexture(UnityEngine.Object Obj, string param)
        {
            this.nmlTextureObj = Obj;
            this.ResReadyNotify();
        }

        private void OnLoadTexture(UnityEngine.Object Obj, string param)
        {
            this.textureObj = Obj;
            this.ResReadyNotify();
        }

        private void ResReadyNotify()
        {
            // The three loads may finish in any order; only the call that finds all three present
            // does the work.
            if (((this.meshObj != null) && (this.nmlTextureObj != null)) && (this.textureObj != null))
            {
                GameObject meshInstance = Instantiate(this.meshObj) as GameObject;
                Texture tex = textureObj as Texture;
                Texture normalTex = nmlTextureObj as Texture;
                SkinnedMeshRenderer[] renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
                SkinnedMeshRenderer templateRenderer = meshInstance.GetComponentInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < renderers.Length; i++)
                {
                    // Each renderer gets its own copy of the template material, so the changes
                    // below do not alter the shared one.
                    renderers[i].material = new Material(templateRenderer.sharedMaterial);
                }
                MaterialModifier.ModifySkinnedMeshMaterial(go, material =>
                {
                    material.shader = Shader.Find("Custom/Bumped Specular");
                    material.mainTexture = tex;
                    material.SetTexture("_MainTex2", normalTex);
                });
                if (callback != null)
                {
                    callback();
                }
                // Clearing the fields stops a repeated callback from applying the assets twice;
                // the template instance was needed only for its material.
                textureObj = null;
                nmlTextureObj = null;
                meshObj = null;
                Destroy(meshInstance);
            }
        }
    }
}
