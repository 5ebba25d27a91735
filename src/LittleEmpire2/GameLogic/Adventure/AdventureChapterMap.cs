using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// This is used to auto update scroll region when the root of map has moved.
    /// </summary>
    public class AdventureChapterMap : MonoBehaviour
    {
        /// <summary>
        /// The scroll view parent.
        /// </summary>
        public UIScrollView ScrollView;
        
        /// <summary>
        /// This callback function is invoked when certain event of this GameObject happens.
        /// </summary>
        private void OnChildrenLayoutChange()
        {
            // Receives a message sent to this GameObject when the child layout changes. Resetting
            // keeps the scroll bounds in line with the moved map.
            Logger.Log("OnChildrenLayoutChange event received.");

            if (ScrollView != null)
            {
                ScrollView.ResetPosition();
            }
        }
    }
}
