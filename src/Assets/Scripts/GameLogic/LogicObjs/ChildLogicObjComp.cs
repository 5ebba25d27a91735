/*
 * Lets a subclass build a child GameObject once the owner's resource has loaded, then keeps that
 * child's active state in step with this component being enabled or disabled.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;

namespace Assets.Scripts.GameLogic.LogicObjs
{
	public abstract class ChildLogicObjComp : LogicObjComp
	{
		protected abstract GameObject LoadChildGo(GameObject parentGo);
		protected GameObject childGo;

		protected override void OnEnableInternal()
		{
			base.OnEnableInternal();
			// childGo stays null until OnResLoaded runs, so enabling or disabling before the
			// resource loads does nothing to any child.
			if (childGo != null) {
				childGo.SetActive(true);
			}
		}

		protected override void OnDisableInternal()
		{
			base.OnDisableInternal();
			if (childGo != null) {
				childGo.SetActive(false);
			}
		}

		protected override void OnResLoaded(GameObject go)
		{
			base.OnResLoaded(go);

			childGo = LoadChildGo(go);
		}
	}
}
