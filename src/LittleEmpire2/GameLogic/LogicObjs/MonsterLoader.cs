/*
 * A character loader whose Initiated hook gives monsters the same flat grey unlit look as avatars
 * and adds a box collider, with a kinematic Rigidbody when the collider is new.
 */
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class MonsterLoader : CharacterLoader
	{
		public MonsterLoader(long guid, int type)
			: base(guid, type, false)
		{}

		protected override void Initiated(GameObject go)
		{
			MaterialModifier.ModifySkinnedMeshMaterial( go, material =>
			                                          {
				material.shader = Shader.Find("Custom/Unlit");
				material.color = new Color(158f/255f, 158f/255f, 158f/255f);
			});

			this.AddBoxCollider(go, true);
		}
	}
}
