/*
 * Base class for the loaders. The constructor instantiates a holder prefab, finds or adds its
 * LogicObj as owner and initialises it, and Load later attaches the visual GameObject to owner.Go.
 * Subclasses override Load for their own resources and LoadResObj to pick a different holder
 * prefab.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class LogicObjLoader
	{
		public LogicObj owner;
		
		public LogicObjLoader(long guid, int type, bool addImm=false)
		{
			// LoadResObj is virtual and called from this constructor, so an override runs before
			// the subclass's own constructor body and must not depend on its fields.
			GameObject go = (GameObject)GameObject.Instantiate(LoadResObj());
			owner = go.GetComponent<LogicObj>();
			if(owner == null)
			{
				owner = go.AddComponent<LogicObj>();
			}
			owner.Initiate(guid, type, addImm);
		}

		public BoxCollider AddBoxCollider(GameObject go, bool dynamicCollider=true)
		{
			if(go == null)
			{
				return null;
			}
			BoxCollider c = go.GetComponent<BoxCollider>();
			if(c== null)
            {
				// When dynamicCollider is set and there is no Rigidbody yet, a kinematic Rigidbody
				// without gravity is added, so the collider moves with the object while physics
				// never pushes or drops it.
				if(dynamicCollider)
				{
					if(go.GetComponent<Rigidbody>()==null)
					{
						var rigidbody = go.AddComponent<Rigidbody>();
						rigidbody.isKinematic = true;
						rigidbody.useGravity = false;
					}
				}
                c = go.AddComponent<BoxCollider>();
			}
			// An existing BoxCollider is returned unchanged, and no Rigidbody is added in that
			// case.
			return c;
		}
		
		
		public virtual void Load(LoaderParam param)
		{
			SingleObjectLoaderParam p = param as SingleObjectLoaderParam;
			UnityEngine.Object obj = App.ResourceMgr.LoadRes(p.resName);
			owner.Go = (GameObject)GameObject.Instantiate(obj);
			owner.Go.transform.position = Vector3.zero;
		}
		
		protected virtual UnityEngine.Object LoadResObj()
		{
			return Resources.Load("LogicObj");
		}
	}
}
