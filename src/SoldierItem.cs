/*
 * Shows one soldier type in a recruitment list with its labels and a 3D model. InitSoldierItem
 * fills the labels from a SoldierRecruitmentInfo, switching between a grayed locked layout and a
 * full one with level, cost, time, count and population. It then removes any earlier model and
 * starts three asset loads: mesh prefab, texture and animation prefab. Each load callback stores
 * its object and flag and calls ResReadyNotify, which builds the model only when all three have
 * arrived and the object is active.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;

public class SoldierItem : MonoBehaviour {
	public GameObject BK;

	public GameObject Gold;

	public GameObject GoldLabel;

	public GameObject Icon;

	/// <summary>
	/// Recruitment data of the shown soldier; SoldierItemClk reads it on click.
	/// </summary>
	public SoldierRecruitmentInfo Info;

	public GameObject LevelLabel;

	public GameObject LockedLabel;

	public GameObject NumLabel;

	public GameObject Population;

	public GameObject PopulationLabel;

	public GameObject SoldierInfo;

	public GameObject SoldierRoot;

	public GameObject nameLabel;

	public GameObject time;

	public GameObject timeLabel;

	private bool Pressed;

	private bool aniLoaded;

	private UnityEngine.Object aniObj;

	/// <summary>
	/// The built model, a child of SoldierRoot; DestroyModel removes it.
	/// </summary>
	private GameObject go;

	/// <summary>
	/// Each loaded flag pairs with the object beside it; ResReadyNotify needs all three true.
	/// </summary>
	private bool meshLoaded;

	private UnityEngine.Object meshObj;

	private bool texLoaded;

	private UnityEngine.Object textureObj;

	private Material material;

	/// <summary>
	/// Reading renderer.material in ResReadyNotify gives a per-renderer copy that Unity does not
	/// free with the object, so it is destroyed here.
	/// </summary>
	private void OnDestroy() {
		if (this.material != null) {
			Destroy(this.material);
			this.material = null;
		}
	}

	/// <summary>
	/// Sets Info.Level from the warrior data system's production level for this type before any
	/// label is filled.
	/// </summary>
	private void InitSoldierItem(SoldierRecruitmentInfo In) {
		this.Info = In;
		DataSysWarrior warriorDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		this.Info.Level = warriorDS.GetSoldierProductLevel(this.Info.Type);

		UILabel label;
		label = this.nameLabel.GetComponent<UILabel>();
		if (this.Info.IsLock) {
			label.text = this.Info.Name;
			label.GetComponent<UILabel>().color = Color.gray;
			// Locked names get gray colors and a 144/255 gray outline.
			label.GetComponent<UILabel>().effectColor = new Color(144 / 255f, 144 / 255f, 144 / 255f);
			label.GetComponent<UILabel>().gradientBottom = Color.gray;
			label.GetComponent<UILabel>().gradientTop = Color.gray;

			this.LockedLabel.SetActive(true);
			this.LockedLabel.GetComponent<UILabel>().color = Color.gray;
			this.LockedLabel.GetComponent<UILabel>().effectColor = new Color(144 / 255f, 144 / 255f, 144 / 255f);
			string showText = MultilanguageMgr.GetMutiText("text_187");
			// The unlock text shows NeedBuildingLevel + 1, so a stored 2 reads as 3.
			showText = showText.Replace("{0}", (this.Info.NeedBuildingLevel + 1).ToString());
			this.LockedLabel.GetComponent<UILabel>().text = showText;
			this.LevelLabel.SetActive(false);
			this.Gold.SetActive(false);
			this.GoldLabel.SetActive(false);
			this.NumLabel.SetActive(false);
			this.Population.SetActive(false);
			this.time.SetActive(false);
			this.timeLabel.SetActive(false);
			this.SoldierInfo.SetActive(true);
			UISprite sp = this.BK.GetComponent<UISprite>();
			sp.spriteName = "icon_beijinghb";
		} else {
			label.text = this.Info.Name;
			this.LockedLabel.SetActive(false);

			label = this.LevelLabel.GetComponent<UILabel>();
			label.text = "Lv" + (this.Info.Level + 1); //display level from 1

			label = this.GoldLabel.GetComponent<UILabel>();
			label.text = this.Info.CostGold.ToString();
			DataSysUser viewUserDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// The cost turns orange-red, RGB 1, 64/255, 0, when the player's gold is below it,
			// e.g. 500 gold against a cost of 800.
			if (viewUserDS.ViewUser.gold < this.Info.CostGold) {
				label.color = new Color(1, 64 / 255f, 0);
			} else {
				label.color = Color.white;
			}

			label = this.timeLabel.GetComponent<UILabel>();
			label.text = SysUtil.SecToStr(this.Info.SpendTime);

			label = this.NumLabel.GetComponent<UILabel>();
			string numLable = MultilanguageMgr.GetMutiText("text_524");
			// The owned count of this soldier type replaces {0} in the count text.
			int soldierCount = warriorDS.GetSoldierCount(this.Info.Type);
			numLable = numLable.Replace("{0}", soldierCount.ToString());
			label.text = numLable;

			label = this.PopulationLabel.GetComponent<UILabel>();
			label.text = this.Info.CostPopulation.ToString();

			UISprite sp = this.Icon.GetComponent<UISprite>();
			config.PBWarriorItemConf warriorconf = App.Game.ConfigureMgr.GetWarriorConf( this.Info.Type );
			sp.spriteName = warriorconf.icon;
			sp.color = Color.white;

			sp = this.BK.GetComponent<UISprite>();
			sp.spriteName = "icon_beijing";

			this.SoldierInfo.SetActive(true);
		}

		// When a model exists it is destroyed and the three loaded flags cleared, so parts from
		// the previous soldier cannot combine with the new loads.
		this.DestroyModel();
		// Load model, texture, animation
		config.PBWarriorItemConf soldierConf = App.Game.ConfigureMgr.GetWarriorConf(this.Info.Type);
		App.ResourceMgr.GetAsset(soldierConf.model + ".prefab", soldierConf.model + ".prefab", new ResListener(this.OnLoadMeshPrefab, string.Empty), false, 0, 0);
		// The texture's package name is the first 13 characters of the texture path plus _tex; a
		// path shorter than 13 characters makes Substring throw.
		string pkgName = soldierConf.texture.Substring(0, 13);
		App.ResourceMgr.GetAsset(soldierConf.texture + ".png", pkgName + "_tex", new ResListener(this.OnLoadTexture, string.Empty), false, 0, 0);
		// The animation name drops the model name's last underscore part: a model soldier_a_01
		// loads soldier_a_ani.prefab. A model name with no underscore makes Substring throw, since
		// LastIndexOf returns -1.
		string aniName = soldierConf.model.Substring(0, soldierConf.model.LastIndexOf("_"));
		App.ResourceMgr.GetAsset(aniName + "_ani.prefab", aniName + "_ani.prefab", new ResListener(this.OnLoadAniPrefab, string.Empty), false, 0, 0);
	}

	private void DestroyModel() {
		if (this.go != null) {
			Destroy(this.go);
			this.go = null;
			this.meshObj = null;
			this.textureObj = null;
			this.aniObj = null;
			this.meshLoaded = false;
			this.texLoaded = false;
			this.aniLoaded = false;
		}
	}

	private void OnClick() {
	}

	private void OnPress(bool isPressed) {
	}

	/// <summary>
	/// A null asset returns without setting the flag, so one failed load keeps the model from being
	/// built.
	/// </summary>
	private void OnLoadMeshPrefab( UnityEngine.Object Obj, string param ) {
		if( null == Obj ) {
			return;
		}
		this.meshObj = Obj;
		this.meshLoaded = true;
		Logger.Log( " *********************** OnLoadMeshPrefab *********************** " );          
		this.ResReadyNotify();
	}

	private void OnLoadAniPrefab(UnityEngine.Object Obj, string param) {
		if (null == Obj) {
			return;
		}
		this.aniObj = Obj;
		this.aniLoaded = true;
		Logger.Log(" *********************** OnLoadAniPrefab *********************** ");
		this.ResReadyNotify();
	}

	private void OnLoadTexture( UnityEngine.Object Obj, string param ) {
		if( null == Obj ) {
			return;
		}
		this.textureObj = Obj;
		this.texLoaded = true;
		Logger.Log( " *********************** OnLoadTexture *********************** " );
		this.ResReadyNotify();
	}

	private void ResReadyNotify() {
		// If the item is inactive, the flags are cleared and nothing is built; the stored objects
		// remain, but all three loads must report again before a build.
		if (!this.gameObject.activeSelf) {
			this.meshLoaded = false;
			this.texLoaded = false;
			this.aniLoaded = false;
			return;
		}
		// Faces 180 degrees on each call until the model is built, when the configured uiDirection
		// replaces it.
		this.SoldierRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
		if( this.meshLoaded && this.texLoaded && this.aniLoaded ) {
			// Built from the mesh prefab, parented to SoldierRoot at zero offset and identity
			// rotation, then given the idle clip from the animation prefab.
			this.go = Instantiate( this.meshObj ) as GameObject;
			this.go.transform.parent = this.SoldierRoot.transform;
			this.go.transform.localPosition = Vector3.zero;
			this.go.transform.localRotation = Quaternion.identity;
			CharacterLoader.CopyAnimation( this.go, this.aniObj, "idle" );
			Texture mainTexture = this.textureObj as Texture;
			SkinnedMeshRenderer mainMesh = this.go.GetComponentInChildren<SkinnedMeshRenderer>();
			if (null != mainMesh) {
				this.material = mainMesh.material;
				// Locked soldiers get the gray shader, others Diffuse; both get the loaded texture
				// and render queue 4000, Unity's Overlay queue value.
				if( Info.IsLock ) {
					this.material.shader = Shader.Find( "Custom/GrayColor" );
					this.material.mainTexture = mainTexture;
					this.material.renderQueue = 4000;
				} else {
					this.material.shader = Shader.Find( "Diffuse" );
					this.material.mainTexture = mainTexture;
					this.material.renderQueue = 4000;
				}
		    }
			this.go.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = LayerMask.NameToLayer("GUI");

			config.PBWarriorItemConf warriorconf = App.Game.ConfigureMgr.GetWarriorConf(this.Info.Type);
			Vector3 vec = this.go.transform.localScale;
			// Scale is multiplied by uiSize: a prefab scale of 1 with uiSize 1.5 becomes 1.5 on
			// every axis.
			vec *= warriorconf.uiSize;
			this.go.transform.localScale = vec;
			this.SoldierRoot.transform.rotation = Quaternion.Euler(0, (float)warriorconf.uiDirection, 0);
			Logger.Log( " *********************** ResReadyNotify *********************** " );
		}
	}

	/// <summary>
	/// Copies the enabled flag and widget references from a sibling XDataSoldierItem if one exists;
	/// Info and the load state are not copied.
	/// </summary>
	private void Awake() {
		var xdata = GetComponent<XDataSoldierItem>();
		if (xdata != null) {
			this.enabled = xdata.enabled;
			this.BK = xdata.BK; this.Gold = xdata.Gold; this.GoldLabel = xdata.GoldLabel; this.Icon = xdata.Icon; this.LevelLabel = xdata.LevelLabel; this.LockedLabel = xdata.LockedLabel; this.NumLabel = xdata.NumLabel; this.Population = xdata.Population; this.PopulationLabel = xdata.PopulationLabel; this.SoldierInfo = xdata.SoldierInfo; this.SoldierRoot = xdata.SoldierRoot; this.nameLabel = xdata.nameLabel; this.time = xdata.time; this.timeLabel = xdata.timeLabel;
		}
	}
}
