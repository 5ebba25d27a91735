/*
 * Has no fields; on Awake it only passes its type name and GameObject to the CodeUpdateManager
 * singleton's bind.
 */
namespace LittleEmpire2.SkillPlayer
{
    using UnityEngine;

    public class XDataWeaponComp : MonoBehaviour
    {

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
        }
        void Start()
        {

        }
    }
}
