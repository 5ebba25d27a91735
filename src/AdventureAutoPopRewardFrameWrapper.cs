/*
 * Shows a chest reward popup for an adventure instance and claims the chest on tap. Start plays
 * the chest sounds, flies three stars from the bottom-left of the chest camera to its center, and
 * masks the adventure chest; OnDestroy removes the mask. SetFetchLevel must come before SetData to
 * change the message. While fetchLevel is -1, both SetData and OnScreenTap fall back to the lowest
 * withdrawable chest level. OnScreenTap closes the popup, sends the open request and opens
 * ReceiveRewardFrame when a response arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;

public class AdventureAutoPopRewardFrameWrapper : MonoBehaviour
{
	private int instanceID;
	/// <summary>
	/// -1 means no explicit chest level has been set.
	/// </summary>
	private int fetchLevel = -1;

	/// <summary>
	/// Holds the chest camera, the star template and the message label. FlyingStarAnimation and
	/// SetData read it directly.
	/// </summary>
	private XDataAdventureAutoPopRewardFrameWrapper baseType;

	void Awake()
	{
		baseType = GetComponent<XDataAdventureAutoPopRewardFrameWrapper>();
		if (baseType != null)
		{
			enabled = baseType.enabled;
		}
	}

	void Start () 
	{
		StartCoroutine(SoundCoroutine());
		StartCoroutine(FlyingStarAnimation());

		if (AdventureUI.ActiveInstance != null)
		{
			AdventureUI.ActiveInstance.SetChestMaskActive(true);
		}
	}

	void OnDestroy()
	{
		if (AdventureUI.ActiveInstance != null)
		{
			AdventureUI.ActiveInstance.SetChestMaskActive(false);
		}
	}

	IEnumerator SoundCoroutine()
	{
		App.SoundMgr.Play ("baoxiang", false, 1f, false);
		// The second sound starts 1.23 seconds after the first.
		yield return new WaitForSeconds(1.23f);
		App.SoundMgr.Play ("baoxiangopen", false, 1f, false);
	}
	
	/// <summary>
	/// The animation of the 3 stars flying out from the chest
	/// </summary>
	IEnumerator FlyingStarAnimation()
	{
		Camera cam = baseType.ChestCamera;
		// The depth is 40% of the near plane plus 60% of the far plane. With near 1 and far 101,
		// both points sit 61 units from the camera, at the viewport's bottom-left and center.
		Vector3 corner = cam.ViewportToWorldPoint(new Vector3(0, 0, cam.nearClipPlane * 0.4f + cam.farClipPlane * 0.6f));
		Vector3 center = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cam.nearClipPlane * 0.4f + cam.farClipPlane * 0.6f));

		List<GameObject> flyingStars = new List<GameObject>();

		// Stars are spawned 0.2 seconds apart, so the third leaves 0.4 seconds after the first.
		// Each flies for one second and then hides itself.
		for (int i = 0; i < 3; i++)
		{
			var flyingStar = Instantiate(baseType.FlyingStarTrans.gameObject);
			flyingStars.Add(flyingStar);
			flyingStar.transform.parent = baseType.FlyingStarTrans.parent;
			flyingStar.transform.localScale = Vector3.one;
			flyingStar.SetActive(true);

			PositionMovement movement = flyingStar.AddComponent<PositionMovement>();
			movement.FromPosition = corner;
			movement.ToPosition = center;
			movement.Delay = 0f;
			movement.Duration = 1f;
			// The start callback moves the clone back to the corner, so its flight begins there
			// whatever position the template had.
			movement.StartCallback = () => { flyingStar.SetActive(true); flyingStar.transform.position = corner; };

			System.Func<GameObject, int, System.Action> closureGen = (starObj, index) =>
			{
				return () =>
				{
					// After tween complete, set the star inactive
					starObj.SetActive(false);
				};
			};
			movement.FinishCallback = closureGen(flyingStar, i);

			yield return new WaitForSeconds(0.2f);
		}
		
		yield return null;
	}

	void SetFetchLevel(int fetchLevel)
	{
		this.fetchLevel = fetchLevel;
	}

	void SetData(int instanceID)
	{
		this.instanceID = instanceID;

		DataSysAdventure dataAdventure = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));
		if (dataAdventure != null)
		{
			int level = fetchLevel == -1 ? dataAdventure.GetMinWidrawableChestLevel(instanceID) : fetchLevel;
			int starCount = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceTotalStarCount(instanceID);
			// Uses integer division. With 30 total stars at level 1 this gives 10 * 2 = 20, while
			// 10 total stars counts 3 per level.
			int star = (starCount / 3) * (level + 1);
			baseType.MessageLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1468"), star);
		}
	}

	void OnScreenTap()
	{
		// The popup is deactivated here and again after the request is sent, and the failure
		// callback deactivates it once more.
		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureAutoPopReward);
		DataSysAdventure dataAdventure = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));

		int level = fetchLevel == -1 ? dataAdventure.GetMinWidrawableChestLevel(instanceID) : fetchLevel;
		// A negative level sends no request and only closes the popup.
		if (level >= 0)
		{
			HttpInstanceMsgSender.SendStarChestOpenRequest(instanceID, level, (message) =>
			{
				if (message != null)
				{
					ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ReceiveRewardFrame);
					frame.Rewards = message.response.reward;
					App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ReceiveRewardFrame);
					Logger.Log("Obtain chest rewards: " + string.Join(",", frame.Rewards.Select(e => "(" + e.type + ", " + e.level + ", " + e.count + ")").ToArray()));	
					App.SoundMgr.Play (AudioResources.reward, false, false, 1f);
				}
				else
				{
					App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureAutoPopReward);
					Logger.Log("Network error on HttpInstanceChestSender.SendStarChestOpenRequest.");
				}
			});
		}

		App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureAutoPopReward);
	}
}
