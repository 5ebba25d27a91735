/*
 * Gives a GameObject per-renderer material instances that can be recoloured or given a new shader
 * without touching shared assets. ModifySkinnedMeshMaterial adds the component once, using skinned
 * renderers when there are any and mesh renderers otherwise. Execute creates the instances on
 * first use and runs the delegate on each one. SetColor and SetShader act on the same instances,
 * and OnDestroy destroys them.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class MaterialModifier : MonoBehaviour
	{
		public delegate void Modify( Material material );
		
		/// <summary>
		/// Holds the first renderer's shared material, read just after the instances are made.
		/// </summary>
		Material sharedMaterial;
		
		Renderer[] renderers;
		Material[] materials;
		
		void OnDestroy()
		{
			if(materials != null)
			{
				foreach(var mtl in materials)
				{
					Object.Destroy(mtl);
				}
				materials = null;
				if(GetComponent<Renderer>()!= null)
				{
					// Puts the remembered shared material back on a Renderer on this same
					// GameObject, if there is one.
					GetComponent<Renderer>().material = sharedMaterial;
				}
			}
		}
		
		public void SetRenderer( Renderer[] renderers )
		{
			this.renderers = renderers;
		}
		
		public void SetColor( Color color )
		{
			if(materials!=null)
			{
				foreach(Material mtl in materials)
				{
					mtl.color = color;
				}
			}
		}
		
		public void SetShader( Shader shader )
		{
			if(materials != null)
			{
				foreach(Material mtl in materials)
				{
					mtl.shader = shader;
				}
			}
		}
		
		public void Execute( Modify modifier )
		{
			if(renderers != null)
			{
				if(materials == null)
				{
					materials = new Material[renderers.Length];
					for(int i=0;i<materials.Length;i++)
					{
						// Reading Renderer.material makes Unity create a per-renderer copy, so
						// later changes affect only this object.
						materials[i] = renderers[i].material;
					}
					sharedMaterial = renderers[0].sharedMaterial;
				}
				if(modifier!=null)
				{
					foreach(var mtl in materials)
					{
						modifier(mtl);
					}
				}
			}
		}
		
		public static  MaterialModifier ModifySkinnedMeshMaterial( GameObject go, Modify modify )
		{
			MaterialModifier m = go.GetComponent<MaterialModifier>();
			// Renderers are gathered, inactive children included, only when the component is first
			// added; later calls reuse that set.
			if(m == null)
			{
				m = go.AddComponent<MaterialModifier>();
				var skinMeshRender = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);
				
				if (skinMeshRender == null || skinMeshRender.Length == 0)
				{
					m.SetRenderer(go.GetComponentsInChildren<MeshRenderer>(true));
				}
				else
				{
					m.SetRenderer(skinMeshRender);
				}
			}
			m.Execute(modify);
			return m;
		}
	}
}
