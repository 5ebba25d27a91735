/*
 * Shows three random-event slots: index 0 opens the mystery shop, 1 is a chest, and 2 starts a
 * fight. Every UI array shares these indexes. RefreshUI reads user data and toggles each slot's
 * open and locked roots, starts countdowns that lock a slot when they end, and places the chest or
 * hero models. Clicking an open slot opens the shop, requests the chest rewards, or opens fight
 * preparation. Opening the chest animates it, stores the rewards, and shows the reward frame a
 * second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.LogicObjs;
using view;
using config;

public class RandomEventFrameWrapper : MonoBehaviour 
{
    void Awake()
    {
        XDataRandomEventFrameWrapper xdata = GetComponent<XDataRandomEventFrameWrapper>();

        if (xdata != null)
        {
            enabled = xdata.enabled;
            OpenRoots = xdata.OpenRoots;
            LockedRoots = xdata.LockedRoots;
            HeroRoots = xdata.HeroRoots;
            ActivityNames = xdata.ActivityNames;
            ActivityLeftTimes = xdata.ActivityLeftTimes;
        }
    }

    /// <summary>
    /// Every array is indexed 0 to 2, so each needs at least three entries.
    /// </summary>
    public GameObject[] OpenRoots;
    public GameObject[] LockedRoots;
    public GameObject[] HeroRoots;
    public UILabel[] ActivityNames;
    public UILabel[] ActivityLeftTimes;
	
	private GameObject chestObject;
    /// <summary>
    /// Set while the chest is opening; it blocks a second reward request and keeps RefreshUI from
    /// toggling slot 1's roots. RefreshToNormal clears it.
    /// </summary>
    private bool alreadyGetChestReward;
	
	/// <summary>
	/// Holds the rewards between PrepareChestShow and the delayed ShowChestReward.
	/// </summary>
	private List<PBViewReward> tempRewards;
	
	private static FightHeroPrepareReadyEventHandler prepareReadyHandler;

    /// <summary>
    /// One pending mesh/texture pair per slot index.
    /// </summary>
    private ResourcePieces[] heroPieceArray = new ResourcePieces[3];

    void Start()
    {
        RefreshUI();
    }

    void Update()
    {
    }

    private void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RandomEventFrame, false);
    }
	
	/// <summary>
	/// Each branch also requires the slot's open root to be active, so clicks on a locked slot do
	/// nothing.
	/// </summary>
	private void ClickOnEvent(int index)
	{
		if (index == 0 && OpenRoots[0].activeSelf)
		{
			MysteryShopFrame.Instance.ClearDataMask();
            MysteryShopFrame.Instance.IsBlackShop = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
		}
        else if (index == 1 && OpenRoots[1].activeSelf)
        {
            if (alreadyGetChestReward)
            {
                return;
            }

            LittleEmpire2.GameLogic.HttpMsgSender.HttpActivitySender.RandomEventGetRewardsMessage();
        }
        else if (index == 2 && OpenRoots[2].activeSelf)
        {
            // The prepare message is sent from the callback handed to the preparation frame, not
            // immediately.
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(
                () =>
                {
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpActivitySender.RandomEventEnemyPrepareMessage();
                },
                FightHeroPrepareFrame.EPrepareType.eNormal, null);
        }
    }

	/// <summary>
	/// Needs chestObject, which RefreshUI creates only when the chest event is valid.
	/// </summary>
	private void PrepareChestShow(List<view.PBViewReward> rewards)
	{
        alreadyGetChestReward = true;
        Animation opAni = chestObject.GetComponent<Animation>();
        opAni.Play("Take 001");
        
        ParticleSystem [] pSystems = chestObject.GetComponentsInChildren<ParticleSystem>();
        
        for (int i = 0; i < pSystems.Length; i++)
        {
            pSystems[i].Play();
        }
		
		tempRewards = rewards;
		// The one-second delay lets the opening animation play before the reward frame appears.
		Invoke("ShowChestReward", 1f);
	}
	
	private void ShowChestReward()
	{
		ReceiveRewardFrame rewardFrame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
		rewardFrame.Rewards = tempRewards;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        RefreshUI();
	}
    
    /// <summary>
    /// Clears the opening flag, removes the chest model and rebuilds the slots.
    /// </summary>
    private void RefreshToNormal()
    {
        alreadyGetChestReward = false;
        Destroy(chestObject);
        chestObject = null;
        RefreshUI();
    }

    private void RefreshUI()
    {
        DataSysUser userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (userDS != null)
        {
            PBViewUserBlackMarker blackMarker = userDS.ViewUser.userBlackMarker;
            bool blackMarkerValid = (blackMarker != null && blackMarker.isValid);
            OpenRoots[0].SetActive(blackMarkerValid);
            LockedRoots[0].SetActive(!blackMarkerValid);
            ActivityNames[0].text = MultilanguageMgr.GetMutiText("text_1807");
            if (blackMarkerValid)
            {
				// AddComponent adds a fresh LabelTimer on each RefreshUI call where the slot is
				// valid. When the countdown ends, the slot is locked and its hero model removed.
				LabelTimer labelTimer = ActivityLeftTimes[0].gameObject.AddComponent<LabelTimer>();
				labelTimer.StartCountByEndTime(ActivityLeftTimes[0], userDS.userBlackMarkerEndTime, delegate() {
					OpenRoots[0].SetActive(false);
					LockedRoots[0].SetActive(true);
					NGUITools.DestroyChildren(HeroRoots[0].transform);
				});

                // The model is loaded only if the root has no child yet, so an existing model is
                // kept across refreshes.
                if (HeroRoots[0].transform.childCount == 0)
                {
                    PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(20000048);
                    LoadHeroResource(0, warriorConf.model, warriorConf.texture, warriorConf.uiSize, warriorConf.uiDirection, true);
                }
            }

            PBViewUserMysteryBox mysteryBox = userDS.ViewUser.userMysteryBox;
            bool mysteryBoxValid = (mysteryBox != null && mysteryBox.isValid);
            // While the chest is opening, slot 1's roots are left as they are and its running
            // timer is stopped instead.
            if (!alreadyGetChestReward)
            {
                OpenRoots[1].SetActive(mysteryBoxValid);
                LockedRoots[1].SetActive(!mysteryBoxValid);
            }
            else
            {
                LabelTimer preLabelTimer = ActivityLeftTimes[1].gameObject.GetComponent<LabelTimer>();
                if (null != preLabelTimer)
                {
                    preLabelTimer.StopCountting(true);
                }
            }
            ActivityNames[1].text = MultilanguageMgr.GetMutiText("text_1806");
            if (mysteryBoxValid)
            {
				LabelTimer labelTimer = ActivityLeftTimes[1].gameObject.AddComponent<LabelTimer>();
				labelTimer.StartCountByEndTime(ActivityLeftTimes[1], userDS.userMysteryBoxEndTime, delegate() {
					OpenRoots[1].SetActive(false);
					LockedRoots[1].SetActive(true);
				});
                // The chest is loaded from Resources, turned 180° on Y, and put on the GUI layer.
                chestObject = GameObject.Instantiate(Resources.Load("chests"), Vector3.zero, Quaternion.Euler(0, 180f, 0)) as GameObject;
                chestObject.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
                Animation opAni = chestObject.GetComponent<Animation>();
                // Playing, setting time 0, sampling and stopping poses the chest at the first
                // animation frame without running it.
                opAni.Play("Take 001");
                opAni["Take 001"].normalizedTime = 0f;
                opAni.Sample();
                opAni.Stop();

                ParticleSystem[] pSystems = chestObject.GetComponentsInChildren<ParticleSystem>();

                for (int i = 0; i < pSystems.Length; i++)
                { 
                    // Particles are stopped so the chest sits idle until PrepareChestShow plays
                    // them.
                    pSystems[i].Stop();
                }

                chestObject.transform.localScale = Vector3.one * 1f;

                chestObject.transform.parent = HeroRoots[1].transform;
                // The chest is parented to slot 1's root at z -240.
                chestObject.transform.localPosition = new Vector3(0, 0, -240f);
            }
            
            
            PBViewUserEnemyAttack enemyAttack = userDS.ViewUser.randomEventEnemyAttack;
            bool enemyAttackValid = (enemyAttack != null && enemyAttack.isValid);
            OpenRoots[2].SetActive(enemyAttackValid);
            LockedRoots[2].SetActive(!enemyAttackValid);
            ActivityNames[2].text = MultilanguageMgr.GetMutiText("text_1808");
            if (enemyAttackValid)
            {
				LabelTimer labelTimer = ActivityLeftTimes[2].gameObject.AddComponent<LabelTimer>();
				labelTimer.StartCountByEndTime(ActivityLeftTimes[2], userDS.randomEventEnemyAttackEndTime, delegate() {
					OpenRoots[2].SetActive(false);
					LockedRoots[2].SetActive(true);
					NGUITools.DestroyChildren(HeroRoots[2].transform);
				});

                if (HeroRoots[2].transform.childCount == 0)
                {
                    PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(20000049);
                    LoadHeroResource(2, warriorConf.model, warriorConf.texture, warriorConf.uiSize, warriorConf.uiDirection, true);
                }
            }
        }
    }

    /// <summary>
    /// Requests the mesh and the texture separately. Each callback stores its half in the slot's
    /// ResourcePieces and calls OnResourcePieceReady, which instantiates only once piece.IsReady
    /// holds. The slot is cleared first so halves from an earlier load are dropped.
    /// </summary>
    private void LoadHeroResource(int index, string modelID, string textureID, float scale, float rotateY, bool isOpened)
    {
        heroPieceArray[index] = null;
        App.ResourceMgr.GetAsset(modelID + ".prefab", modelID + ".prefab", new LittleEmpire2.Base.ResMgr.ResListener(delegate(UnityEngine.Object obj, string str)
        {
            EnsurePieceItemForIndex(index).MeshRes = obj;
            OnResourcePieceReady(index, scale, rotateY, isOpened);
        }, string.Empty), false, 0, 0);
        // The texture group name is the first 13 characters, so a shorter textureID makes
        // Substring throw ArgumentOutOfRangeException.
        string filterName = textureID.Substring(0, 13);
        App.ResourceMgr.GetAsset(textureID + ".png", filterName + "_tex", new LittleEmpire2.Base.ResMgr.ResListener(delegate(UnityEngine.Object obj, string str)
        {
            EnsurePieceItemForIndex(index).TextureRes = obj;
            OnResourcePieceReady(index, scale, rotateY, isOpened);
        }, string.Empty), false, 0, 0);
    }

    private void ClearPieceArray()
    {
        heroPieceArray[0] = heroPieceArray[1] = heroPieceArray[2] = null;
    }

    ResourcePieces EnsurePieceItemForIndex(int index)
    {
        // Creates the slot's ResourcePieces lazily, so both callbacks fill the same instance
        // whichever arrives first.
        return heroPieceArray[index] ?? ( heroPieceArray[index] = new ResourcePieces() );
    }

    void OnResourcePieceReady(int index, float scale, float rotateY, bool isOpened)
    {
        ResourcePieces piece = heroPieceArray[index];
        if(piece.IsReady)
        {
            // The model is rotated by rotateY, scaled by scale, put on the GUI layer and placed
            // under the slot's root at z -80.
            GameObject character = (GameObject)GameObject.Instantiate(piece.MeshRes, Vector3.zero, Quaternion.Euler(0f, rotateY, 0f));
            character.SetLayerRecursively(LayerMask.NameToLayer("GUI"));

            character.transform.localScale = Vector3.one * scale;
            character.transform.parent = HeroRoots[index].transform;
            character.transform.localPosition = new Vector3(0, 0, -80f);

            MaterialModifier.ModifySkinnedMeshMaterial(character, delegate(Material material)
            {
                // isOpened picks the normal diffuse shader, otherwise the gray one; both calls in
                // RefreshUI pass true.
                material.shader = Shader.Find(isOpened ? "Mobile/Diffuse" : "Custom/GrayColor");
                material.mainTexture = (Texture)piece.TextureRes;
            });

            character.SetActive(true);
        }
    }
}
