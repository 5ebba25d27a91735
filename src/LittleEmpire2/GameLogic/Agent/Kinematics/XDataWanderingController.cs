using UnityEngine;

namespace LittleEmpire2.GameLogic.Agent.Kinematics
{
    /// <summary>
    /// The prefab-side half of WanderingController: holds its fields, and binds WanderingController to the object.
    /// </summary>
    public class XDataWanderingController : MonoBehaviour
    {
        public float Radius;
        public float Speed;
        public float MinSpeed;
        public float MaxSpeed;
        public float RotateSpeed;
        public float FlapSpeed;
        public bool HasSoarAnimation;
        public Transform targetMark;
        public Transform targetLead;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}
