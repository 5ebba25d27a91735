using UnityEngine;

[AddComponentMenu("")]
[RequireComponent (typeof (Camera))]
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	protected virtual void Start() {
	    if (!SystemInfo.supportsImageEffects) {
		    enabled = false;
		    return;
		}

	    shader = Shader.Find("NewbieGuideEffect");

		// The support check runs against the shader found by name, which replaces the one
		// assigned in the inspector.
		if (!shader || !shader.isSupported){
		    enabled = false;
		}
	}

	Material m_Material;

	/// <summary>
	/// The material is built once from the current shader and hidden from the scene; OnDisable
	/// destroys it and the next access builds it again.
	/// </summary>
	protected Material material {
	    get {
	        if (m_Material == null) {
	            m_Material = new Material(shader);
	            m_Material.hideFlags = HideFlags.HideAndDontSave;
	        }
	        return m_Material;
	    }
	}

    protected virtual void OnDisable() {
		if(m_Material) {
	    	Destroy(m_Material);
			m_Material = null;
		}
	}	
}
