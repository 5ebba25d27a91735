using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// Making all the anchors facing to the camera all the time.
    /// </summary>
    public class Billboards : MonoBehaviour
    {

        /// <summary>
        /// Anchors.
        /// </summary>
        public Transform[] Transforms;

        /// <summary>
        /// The main camera in step's scene.
        /// </summary>
        private UnityEngine.Camera mainCamera;

        // Use this for initialization
        void Start()
        {
            mainCamera = UnityEngine.Camera.main;
        }

        // Update is called once per frame
        void Update()
        {
            
            foreach (Transform tf in Transforms)
            {
                // Moving the point to the camera's x keeps the facing direction in the camera's
                // y-z plane only.
                Vector3 posHelper = tf.position;
                posHelper.x = mainCamera.transform.position.x;
                Vector3 targetDir = posHelper - mainCamera.transform.position;

                // Looking along the direction from the camera turns each label's front away from
                // it, with the camera's up kept as up.
                tf.LookAt(tf.position + targetDir, mainCamera.transform.up);
            }
        }
    }
}
