/*
 * Registers this otherwise empty MonoBehaviour with CodeUpdateManager when it wakes; it declares
 * no fields.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class XDataArtifactFrameWrapper : MonoBehaviour
    {
        void Awake()
        {
            // GetType().Name drops the namespace, so the key passed here is the bare class name.
            CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
        }

        // Use this for initialization
        void Start()
        {

        }
    }
}
