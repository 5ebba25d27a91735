/*
 * Holds a warrior's config and visual state. It plays hurt and idle animator triggers, and applies
 * timed status flags that change the material look (stone, ice, weak) or swap the model for a
 * sheep. FlagOn looks up the flag's config, ends any current flag, starts the visual and schedules
 * FlagOff 3 s later; FlagOff undoes the visual for the stored flag. Start must have run before
 * FlagOn for the material effects to exist, and Update ticks the active material effect until it
 * reports completion.
 */
using UnityEngine;

using LittleEmpire2.GameLogic.LogicObjs;
using config;

namespace LittleEmpire2.SkillPlayer
{
public class WarriorComp : MonoBehaviour {

	public int gid;

	public PBWarriorItemConf conf;

	/// <summary>
	/// specialEffect points at whichever of the three material effects is active, or is null.
	/// </summary>
	SpecialEffect specialEffect;
	StoneSpecialEffect stoneSpecial;
	IceSpecialEffect iceSpecial;
	WeakSpecialEffect weakSpecial;

	Material material;

	UnityEngine.Object sheepRes;

	public GameObject SheepModel;

	public Animation SheepAnimation;

	public string currentAnimation = "idle";
	
	// Use this for initialization
	void Start () {
		var renderer = GetComponentInChildren<SkinnedMeshRenderer>();
		if(null != renderer)
		{
			// Reading .material gives this renderer its own material instance, which OnDestroy
			// destroys.
			material = renderer.material;
		}
		else{
			// Without a SkinnedMeshRenderer, a MeshRenderer must exist in the children.
			material = GetComponentInChildren<MeshRenderer>().material;
		}

		stoneSpecial = new StoneSpecialEffect(material);
		iceSpecial = new IceSpecialEffect(material);
		weakSpecial = new WeakSpecialEffect(material);

	}
	
	void OnDestroy(){

		if(material != null)
		{
			Destroy(material);
			material = null;
		}

		if(iceSpecial != null)
		{
			iceSpecial.Clean();
			iceSpecial = null;
		}

		if(stoneSpecial != null)
		{
			stoneSpecial.Clean();
			stoneSpecial = null;
		}

		if(weakSpecial != null)
		{
			weakSpecial.Clean();
			weakSpecial = null;
		}
	}

	// Update is called once per frame
	void Update () {

		if(specialEffect != null)
		{
			// When the effect's Update returns true it is dropped, and FlagOff's null check then
			// skips it.
			if(specialEffect.Update())
			{
				specialEffect = null;
			}
		}

	}

	int currentFlag = 0;

	public void FlagOn(int flag)
	{
		var flagEffectConf = App.Game.ConfigureMgr.GetFlagEffectConf(flag);
		if(flagEffectConf == null)
		{
			return;
		}

		// Only one flag is tracked, so the previous flag is cleared before a newer one replaces it.
		if(currentFlag != 0)
		{
			CancelInvoke("FlagOff");
			FlagOff();
		}
		currentFlag = flag;

		// effectSpecialShow 2 is stone, 3 ice, 4 weak and 6 sheep; 5 and other values only record
		// the flag.
		switch(flagEffectConf.effectSpecialShow)
		{
		case 2:
			specialEffect = stoneSpecial;
			specialEffect.FlagOn();
			break;
		case 3:
			specialEffect = iceSpecial;
			specialEffect.FlagOn();
			break;
		case 4:
			specialEffect = weakSpecial;
			specialEffect.FlagOn();		
			break;		
		case 5:
			break;
		case 6:
			ChangeToSheep();
			break;
		}

		// Each flag lasts 3 s; a newer flag cancels the pending FlagOff.
		Invoke("FlagOff", 3);
	}

	public void FlagOff()
	{
		var flagEffectConf = App.Game.ConfigureMgr.GetFlagEffectConf(currentFlag);
		if(flagEffectConf == null)
		{
			return;
		}

		currentFlag = 0;

		switch(flagEffectConf.effectSpecialShow)
		{
		case 2:
		case 3:
		case 4:
			if(specialEffect != null)
			{
				specialEffect.FlagOff();
			}
			break;		
		case 5:
			break;
		case 6:
			BackFromSheep();
			break;
		}
	}

	void ChangeToSheep()
	{
		// The sheep resource and model are created once and reused on later transformations.
		if(null == sheepRes)
		{
			sheepRes = App.ResourceMgr.LoadRes("sheep");
		}

		if(null == SheepModel)
		{
			SheepModel = Instantiate(sheepRes) as GameObject;
			SheepModel.transform.parent = this.gameObject.transform;
			SheepModel.transform.localScale = Vector3.one / 2;
			SheepModel.transform.localPosition = Vector3.zero;
			SheepModel.transform.localRotation = Quaternion.identity;
			// Only the sheep's direct children are moved to the "HeroInfoChar" layer.
			foreach(Transform t in SheepModel.transform)
			{
				t.gameObject.layer = LayerMask.NameToLayer("HeroInfoChar");
			}

			SheepAnimation = SheepModel.GetComponent<Animation>();
			SheepAnimation["idle"].wrapMode = WrapMode.Loop;
			SheepAnimation["walk"].wrapMode = WrapMode.Loop;
		}

		PlaySheepEffect();
		
		// SheepModel is a child of this object, so it is set active explicitly after the warrior's
		// children are handled.
		Radical.DeactivateChildren(this.gameObject.transform);
		SheepModel.SetActive(true);

		Radical.ActivateChildren(SheepModel.transform);
		
		// Plays hurt once, then queues the looping idle.
		SheepAnimation.Play("hurt");
		SheepAnimation.PlayQueued("idle");
		
	}
	
	void BackFromSheep()
	{
		// Relies on SheepModel having been created by ChangeToSheep.
		Radical.ActivateChildren(transform);
		SheepModel.SetActive(false);
	}

	public void PlayHurt()
	{
		// The idle trigger follows 0.3 s after the hurt trigger.
		Invoke("PlayIdle", 0.3f);
		GetComponent<Animator>().SetTrigger("hurt");
		currentAnimation = "hurt";
	}

	public void PlayIdle()
	{
		GetComponent<Animator>().SetTrigger("idle");
		currentAnimation = "idle";
	}

	public void PlaySheepEffect()
	{
		GameObject effect = Instantiate(App.ResourceMgr.LoadRes("anyingsaman_yaoshu_002"), this.transform.position, Quaternion.identity) as GameObject;
		effect.AddComponent<Deleter>();
	}
}
}
