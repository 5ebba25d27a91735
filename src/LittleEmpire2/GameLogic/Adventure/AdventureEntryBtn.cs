using UnityEngine;
using System;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// Represents the button for entering a pass for adventure
    /// </summary>
    public class AdventureEntryBtn : MonoBehaviour
    {
        /// <summary>
        /// Raised on click with the sending button. The event is not raised when there are no
        /// subscribers.
        /// </summary>
        public event Action<AdventureEntryBtn> Click;
        
        private void Start()
        {
        }
        
        /// <summary>
        /// Raises the click event.
        /// </summary>
        private void OnClick()
        {
            if (Click != null)
            {
                Click(this);
            }
        }
    }
}
