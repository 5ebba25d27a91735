/*
 * Represents one level on the adventure map: whether it is locked, its star rank, and its links to
 * neighbouring nodes. Awake may copy settings from an XDataLevelNode on the same object, and turns
 * each linked object into a LevelNode, adding the component where it is missing. Start hides the
 * lock and flag objects and swaps any child AdventureLevelButton for a fresh copy of the
 * ChapterModelButtons template. It then reads lock and rank from the adventure data system and
 * hands LevelGID to the new button. Clicking an unlocked node snaps the LevelSelector onto it and
 * opens the level info frame; destroying the node unlinks it from its neighbours and removes the
 * edges that touch it.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base.Algorithms;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.Adventure
{
	using Object = UnityEngine.Object;

	/// <summary>
	/// This is intended just to represent one node of a level.
	/// By holding a previous/next node, it is possible to compose a complicated map path later.
	/// </summary>
	[ExecuteInEditMode]
	public class LevelNode : MonoBehaviour, INode
	{
		/// <summary>
		/// The first LevelRank stars get this sprite and the rest get the gray one.
		/// </summary>
		private const string HighlightStarSpriteName = "icon_checkpointstar";
		private const string GrayStarSpriteName = "icon_checkpointstar1";

		/// <summary>
		/// True if this is a root node.
		/// </summary>
		public bool IsRootNode = false;

		/// <summary>
		/// A sprite representing as a lock.
		/// </summary>
		public GameObject lockSpriteObj;

		/// <summary>
		/// A label sprite display above the level node.
		/// </summary>
		public GameObject FlagSpriteObj;

		/// <summary>
		/// A popup appears when player click on the node.
		/// </summary>
		public GameObject EntryButton;

		/// <summary>
		/// Ranking Stars
		/// </summary>
		public UISprite[] RankingStars;

		/// <summary>
		/// Map level GID.
		/// </summary>
		public int LevelGID = 0;

		/// <summary>
		/// If this node is connected to another, an edge will be automatically created.
		/// </summary>
		[HideInInspector]
		public List<LevelNode> ConnectedNodes = new List<LevelNode>();

		private bool selected = false;

		/// <summary>
		/// Only stores the flag; LevelSelector sets it when the marker rests on this node and
		/// clears it when the marker leaves.
		/// </summary>
		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				if (selected != value)
				{
					selected = value;
				}
			}
		}

		/// <summary>
		/// The backing field starts as true, and assigning LevelRank sets it to false, so a node
		/// stays locked until a rank is applied.
		/// </summary>
		public bool LevelLocked
		{
			get
			{
				return levelLocked;
			}
			set
			{
				levelLocked = value;
			}
		}

		/// <summary>
		/// Shows or hides the entry popup and sets the LevelSelector's UISprite to the opposite
		/// state, so the marker sprite is hidden while the popup is shown.
		/// </summary>
		private void ActivateEntryButton(bool active)
		{

			EntryButton.SetActive(active);

			LevelSelector ls = Object.FindObjectOfType<LevelSelector>();
			if (ls != null)
			{
				ls.gameObject.GetComponent<UISprite>().enabled = !active;
			}

		}

		private AdventureLevelButton levelButton;
		/// <summary>
		/// Setting a rank also unlocks the node and repaints the stars. With three stars and rank
		/// 2, stars 0 and 1 are highlighted and star 2 is gray; rank 0 leaves all of them gray.
		/// </summary>
		public int LevelRank
		{
			get
			{
				return rank;
			}
			set
			{
				rank = value;
				LevelLocked = false;
				if (RankingStars != null)
				{
					for (int i = 0; i < rank; ++i)
					{
						RankingStars[i].spriteName = HighlightStarSpriteName;
					}

					for (int i = rank; i < RankingStars.Length; ++i)
					{
						RankingStars[i].spriteName = GrayStarSpriteName;
					}
				}
			}
		}
		/// <summary>
		/// The flag is stored as the gizmo colour: red means flagged and yellow means not. The
		/// default is yellow, so a new node is unflagged.
		/// </summary>
		public bool Flagged
		{
			get
			{
				return gizmosColor == Color.red;
			}
			set
			{
				gizmosColor = value ? Color.red : Color.yellow;
			}
		}

		public List<INode> Neighbors
		{
			get
			{
				// ConvertAll builds a new list on each read, so adding to or removing from the
				// result leaves ConnectedNodes unchanged.
				return ConnectedNodes.ConvertAll<INode>(delegate(LevelNode x) { return x; });
			}
		}

		/// <summary>
		/// Does nothing without App.Game, so the node stays locked. A level the data reports as
		/// locked keeps its old rank. LevelGID -1 gets rank 2 without asking the data system, and a
		/// missing data system also gives rank 2, which unlocks the node.
		/// </summary>
		private void OnDataUpdate()
		{
			if (App.Game != null)
			{
				var dataSys = (LittleEmpire2.GameLogic.DataSystem.DataSysAdventure)App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ADVENTURE);
				if (dataSys != null)
				{
					if (dataSys.IsLevelLocked(LevelGID))
					{
						LevelLocked = true;
					}
					else
					{
						if (LevelGID == -1)
						{
							LevelRank = 2;
						}
						else
						{
							LevelRank = dataSys.GetLevelRank(LevelGID);
						}
					}
				}
				else
				{
					Logger.Log("Failed to get adventure data. Use mockup data instead.");
					// Off for mock up.
					LevelRank = 2;
				}
			}
		}

		private Color gizmosColor = Color.yellow;

		private int rank = 0;

		private bool levelLocked = true;

		/// <summary>
		/// Runs before Start, so the references copied here are the ones Start uses. Null entries
		/// in the copied connection list are skipped.
		/// </summary>
		private void Awake()
		{
			XDataLevelNode xdata = GetComponent<XDataLevelNode>();
			if (xdata != null)
			{
				enabled = xdata.enabled;
				IsRootNode = xdata.IsRootNode;
				lockSpriteObj = xdata.lockSpriteObj;
				FlagSpriteObj = xdata.FlagSpriteObj;
				EntryButton = xdata.EntryButton;
				RankingStars = xdata.RankingStars;
				LevelGID = xdata.LevelGID;

				ConnectedNodes = new List<LevelNode>(xdata.ConnectedNodes.Count);
				for (int i = 0; i < xdata.ConnectedNodes.Count; ++i)
				{
					if (xdata.ConnectedNodes[i] != null)
					{
						LevelNode node = xdata.ConnectedNodes[i].gameObject.GetComponent<LevelNode>();
						if (node == null)
						{
							node = xdata.ConnectedNodes[i].gameObject.AddComponent<LevelNode>();
						}
						ConnectedNodes.Add(node);
					}
				}
			}
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		/// <summary>
		/// CreateLevelButton has to run before SetData because it assigns levelButton.
		/// </summary>
		private void Start()
		{
			lockSpriteObj.SetActive(false);

			FlagSpriteObj.SetActive(false);
			CreateLevelButton();
			OnDataUpdate();
			levelButton.SetData(LevelGID, Vector3.zero, false);
		}

		/// <summary>
		/// 读取关卡预设, 移除原本的关卡按钮, 并将关卡按钮添加在场景上
		/// 可以实现各地关卡，地图不变的情况下变化
		/// </summary>
		private void CreateLevelButton()
		{
			levelButton = transform.GetComponentInChildren<AdventureLevelButton>();

			if (levelButton != null)
			{
				// The class also runs in edit mode, where the deferred Destroy is not allowed, so
				// the immediate form is used there.
				if (Application.isPlaying)
				{
					Destroy(levelButton.gameObject);
				}
				else
				{
					DestroyImmediate(levelButton.gameObject);
				}
			}
			// 关卡预设
			GameObject levelButtonObj = (GameObject)Instantiate(
				GameObject.Find("ChapterButtonModels").GetComponent<ChapterModelButtons>().LevelButtonObj,
				new Vector3(0, -30, 0),
				Quaternion.identity
			);
			// The spawn position given to Instantiate is replaced by the local placement below
			// once the copy is parented to this node.
			levelButtonObj.SetActive(true);
			// 关卡按钮是关卡节点的孩子
			levelButtonObj.transform.parent = transform;
			// 关卡按钮缩放
			levelButtonObj.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			// 位置调整
			levelButtonObj.transform.localPosition = new Vector3(0, -30, 0);

			// The button ends up 30 units below the node in local space at half scale; levelButton
			// now points at the new copy.
			levelButton = levelButtonObj.GetComponent<AdventureLevelButton>();
		}
		private void Update()
		{
		}

		private void OnClick()
		{
			// For an unlocked level, Config is set before the info frame is activated, so the
			// frame shows this level.
			if (!LevelLocked)
			{
				LevelSelector ls = Object.FindObjectOfType<LevelSelector>();
				Logger.Log(string.Format("Level node {0} is clicked.", GetInstanceID()));
				ls.MoveToImmediately(this);
				var frame = (AdventureLevelInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame);
				frame.Config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(LevelGID);
				App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame);
			}
			else
			{
				Logger.Log(string.Format("Locked level node {0} is clicked.", GetInstanceID()));
			}
		}

		public void OnEntryBtnClick(AdventureEntryBtn entryBtn)
		{
			DataSystem.DataSysUser userDataSys = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);

			Logger.Log("Entry button of Level " + LevelGID + " has been clicked.");

			// At zero stamina no request is sent and only a toast appears.
			if (userDataSys.ViewUser.stamina > 0)
			{
				// Send battle entry HTTP message.
				HttpMsgSender.HttpBattleSender.InstancePrepareRequest(LevelGID);
			}
			else
			{
				UI.UICommon.ShowToast("You are running out of energy. Please take a break before your army get ready.", 0f);
			}
		}


		/// <summary>
		/// Clear connections.
		/// </summary>
		private void ClearExternalReference()
		{
			// Removes this node from each neighbour's list so that no neighbour keeps pointing at
			// it. Edges are collected first and destroyed after the scan.
			foreach (LevelNode node in ConnectedNodes)
			{
				node.ConnectedNodes.Remove(this);
			}

			// Remove edges connecting to this node.
			List<GameObject> removingEdges = new List<GameObject>();
			foreach (LevelEdge edge in Object.FindObjectsOfType<LevelEdge>())
			{
				if (edge.IsConnected(this))
				{
					removingEdges.Add(edge.gameObject);
				}
			}

			foreach (GameObject edgeObj in removingEdges)
			{
				Object.Destroy(edgeObj);
			}
		}

		/// <summary>
		/// Unlinks the node whenever it is destroyed, in play mode or in the editor.
		/// </summary>
		private void OnDestroy()
		{
			ClearExternalReference();
		}
	}
}
