/*
 * Shows up to three event adventure entries for one belong type, each with its name, open-time
 * text, open state and a 3D hero model. SetData stores the belong type and calls RefreshUI.
 * RefreshUI clears old models and, for each slot, looks up the event config, sets the open or
 * closed widgets and starts two asynchronous loads, one for the hero mesh and one for its texture.
 * Both load callbacks write into the same piece slot and try to build the model. The entry buttons
 * map a slot back to an event type and then open either the difficulty frame or a description
 * dialog.
 */
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using UnityEngine;
using System.Linq;
using LittleEmpire2.GameLogic.LogicObjs;
using System;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.UnityEx;
using config;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;


public class EventAdventureFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// Event types are numbered in blocks of MaxTypeBase per belong type, starting at MinTypeBase,
	/// so each belong type owns three consecutive type ids.
	/// </summary>
	private const int MinTypeBase = 1;
	private const int MaxTypeBase = 3;
	private const float PanelModelScale = 1.0f;

	//Prefab Inspector Variables
	public UILabel[] NameLabels;
	public UILabel[] OpenTimeLabels;
	public GameObject[] OpenMarkObjs;
	public Transform[] HeroAnchors;
	public GameObject[] EdgeActiveObjs;
	public GameObject[] EdgeInactiveObjs;
	public UILabel TitleLabel;

	//Private Member
	private int belongType;
	/// <summary>
	/// Holds one mesh and texture pair per hero anchor. The two asynchronous callbacks of a slot
	/// share it, and RefreshUI resets it.
	/// </summary>
	private ResourcePieces[] heroPieceArray = new ResourcePieces[3];

	//Resource Functions
	private void ClearPieceArray()
	{
		// Drops the previous pieces so that the loads started by this refresh fill fresh objects.
		heroPieceArray[0] = heroPieceArray [1]
			= heroPieceArray [2] = null;
	}

	private ResourcePieces EnsurePieceItemForIndex(int index)
	{
		// Creates the slot's piece lazily: whichever load callback runs first creates it, and the
		// second one reuses it.
		return heroPieceArray [index] ?? (heroPieceArray [index] = new ResourcePieces ());
	}

	private void OnResourcePieceReady(int index, float scale, float rotateY, bool isOpened)
	{
		// Runs after each of the two callbacks and does nothing until the piece reports IsReady.
		ResourcePieces piece = heroPieceArray [index];
		if (piece.IsReady)
		{
			// rotateY comes from the warrior config's uiDirection, so the model turns only around
			// the vertical axis.
			var o = Instantiate (piece.MeshRes, Vector3.zero, Quaternion.Euler(0, rotateY, 0)) as GameObject;
			o.SetLayerRecursively(LayerMask.NameToLayer("GUI"));
			o.transform.localScale = Vector3.one * scale * PanelModelScale;
			// Parent is set after scale and keeps the world scale, so the scale given here is the
			// hero's world size and the anchor's scale is divided out of its local scale.
			o.transform.parent = HeroAnchors [index];// local mean relative parent
			// Places the model at the anchor's origin, offset by -80 along the anchor's local z
			// axis.
			o.transform.localPosition =  new Vector3 (0, 0, -80);

			MaterialModifier.ModifySkinnedMeshMaterial (o, material => {
				// Open events render with the normal diffuse shader, and locked ones with the gray
				// shader. Both use the separately loaded texture.
				material.shader = Shader.Find (isOpened ? "Mobile/Diffuse" : "Custom/GrayColor");
                material.mainTexture = piece.TextureRes as Texture;
			});
			o.SetActive (true);
		}
	}

	private void LoadHeroResource(int index, string modelID, string textureID, float scale, float rotateY, bool isOpened)
	{		
		// For the mesh, both the asset name and the bundle name are modelID plus ".prefab".
		App.ResourceMgr.GetAsset (modelID + ".prefab", modelID + ".prefab",
		                                      new ResListener ((obj, resPath) => {
			EnsurePieceItemForIndex (index).MeshRes = obj;
			OnResourcePieceReady (index, scale, rotateY, isOpened);
		}), false, 0, 0);

		// The texture bundle is named from the first 13 characters of textureID plus "_tex". A
		// textureID shorter than 13 characters makes Substring throw ArgumentOutOfRangeException.
		string folderPath = textureID.Substring(0, 13);
		App.ResourceMgr.GetAsset (textureID + ".png", folderPath + "_tex",
		                                      new ResListener ((obj, resPath) => {
			EnsurePieceItemForIndex (index).TextureRes = obj;
			OnResourcePieceReady (index, scale, rotateY, isOpened);
		}), false, 0, 0);
	}

	public void RefreshUI()
	{
		// Belong type 1 gets one title key, and every other belong type gets the other key.
		TitleLabel.text = MultilanguageMgr.GetMutiText (belongType == 1 ? "text_739" : "text_882");
		ClearPieceArray ();
		// Removes the hero models that the previous refresh placed under the anchors.
		HeroAnchors.ToList ().ForEach (e => {
			e.gameObject.RemoveAllChildren ();
		});
		for (int i = MinTypeBase; i <= MaxTypeBase; ++i)
		{
			// Example: with belongType 2, slots i = 1, 2, 3 map to types 4, 5 and 6.
			int type = i + (belongType - 1) * MaxTypeBase;

			EventInstanceConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(type, belongType);
			if (config != null)
			{
				// Converts the 1-based slot to a 0-based index into the inspector arrays.
				int index = i - 1;
				NameLabels [index].text = MultilanguageMgr.GetMutiText (config.NameID);
				OpenTimeLabels [index].text = MultilanguageMgr.GetMutiText (config.OpenTimeTextID);
				DataSysEventAdventure dataSysEventAdventure = App.Game.DataSysMgr.GetDataSys (302)
                    as DataSysEventAdventure;
				// The open flag drives the four toggles: an open event hides its open-time text
				// and shows the open mark and the active edge, and a locked event shows the
				// reverse.
				bool isOpened = dataSysEventAdventure.IsTypeAvailable (type);
				OpenTimeLabels [index].gameObject.SetActive (!isOpened);
				OpenMarkObjs [index].gameObject.SetActive (isOpened);
				EdgeActiveObjs [index].SetActive (isOpened);
				EdgeInactiveObjs [index].SetActive (!isOpened);
				// get warrior conf
				string modelID = null;
				string textureID = null;
				float uiSize = 1.0F;
				float uiDirection = 0.0F;
				var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(config.HeroGID);
				if (warriorConf != null)
				{
					modelID = warriorConf.model;
					textureID = warriorConf.texture;
					uiSize = warriorConf.uiSize;
					uiDirection = warriorConf.uiDirection;
				}
				else {
					var retriedConf = App.Game.ConfigureMgr.GetWarriorConf(config.HeroGID);
					if (retriedConf != null)
					{
						modelID = retriedConf.model;
						textureID = retriedConf.texture;
						uiSize = retriedConf.uiSize;
						uiDirection = retriedConf.uiDirection;
					}
				}
				// A hero model is loaded only when both ids were found. Otherwise a warning is
				// logged and the slot is left without a model.
				if (modelID != null && textureID != null)
				{
					LoadHeroResource (index, modelID, textureID, uiSize, uiDirection, isOpened);
				}
				else
					Logger.LogWarning("Failed to load model config of NPC GID: " + config.HeroGID);
			}
			else
				Logger.LogWarning("Failed to load event instance config of type: " + type + ", belong: " + belongType);
		}
	}

	/// <summary>
	/// Entry point: the belong type must be set before RefreshUI runs, because every type
	/// computation depends on it.
	/// </summary>
	public void SetData(int belongType)
	{
		this.belongType = belongType;
		RefreshUI ();
	}

	/* UI Event Response */
	public void OnEntryButton0()
	{
		// Each of the three button handlers passes its 0-based slot index.
		OnEntryButton (0);
	}

	public void OnEntryButton1()
	{
		OnEntryButton (1);
	}

	public void OnEntryButton2()
	{
		OnEntryButton (2);
	}

	public void OnEntryButton(int index)
	{
		Logger.Log ("Entry Button #" + index + " is clicked.");
		// Gives the same type as RefreshUI with i = index + 1. For example, index 2 with
		// belongType 1 gives 2 + 0 + 1 = 3.
		int type = index + (belongType - 1) * MaxTypeBase + MinTypeBase;
		EventInstanceConfig config = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(type, belongType);
		var eventInstanceData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE) as DataSysEventAdventure;
		if (eventInstanceData.IsTypeAvailable (type))
        {
			// Type and BelongType are set on the difficulty frame before it is activated.
			var eventAdventureDifficultFrame = App.Game.GUIFrameMgr.GetFrame (77) as EventAdventureDifficultyFrame;
			eventAdventureDifficultFrame.Type = type;
			eventAdventureDifficultFrame.BelongType = belongType;
			App.Game.GUIFrameMgr.Active ((int)GameFrameID.EventAdventureDifficultyFrame);
		}
		else
        {
			string openTimeDesc = GameLogicUtil.GetDescTimeReplaceString(config.DescriptionID);
			// Turns literal backslash-n sequences from the localized text into real line breaks.
			openTimeDesc = openTimeDesc.Replace("\\n", "\n");
			DescriptionDialogFrame.Instance.ShowDescriptionDialog(openTimeDesc, string.Empty);
		}
	}

	private void Awake()
	{
		// When a sibling XData component exists, its enabled flag and inspector references replace
		// this component's own references.
		XDataEventAdventureFrameWrapper baseType = GetComponent<XDataEventAdventureFrameWrapper>();
		if (baseType != null)
		{
			this.enabled = baseType.enabled;
			this.NameLabels = baseType.NameLabels;
			this.OpenTimeLabels = baseType.OpenTimeLabels;
			this.OpenMarkObjs = baseType.OpenMarkObjs;
			this.HeroAnchors = baseType.HeroAnchors;
			this.EdgeActiveObjs = baseType.EdgeActiveObjs;
			this.EdgeInactiveObjs = baseType.EdgeInactiveObjs;
			this.TitleLabel = baseType.TitleLabel;
		}
	}
}
