using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// Controls the movement of the width-changeable button containers.
    /// </summary>
    public class ChapterButtons : MonoBehaviour
    {
        /// <summary>
        /// Anchors of the ChapterButtons-containers.
        /// </summary>
        public Transform[] ButtonAnchors;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
