using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
    /// <summary>
    /// Controls the logic for each indivual item on the Infinite Scroll
    /// </summary>
    public abstract class InfiniteSectionBehavior : MonoBehaviour
    {

        /// <summary>
        /// Panel that contains this item. We are going to use it to check if this item is in the bounds of the panel
        /// </summary>
        public UIPanel panel;

        /// <summary>
        /// item sprite. We are going to use it to check if this item is in the bounds of the panel
        /// </summary>
        public UIWidget backgroundSprite;

        /// <summary>
        /// keeps track if objectis visible or not
        /// </summary>
        public bool isVisible = true;

        /// <summary>
        /// infinite list populator that populated this item. Used as reference between them to send messages when panel is visible/invisble
        /// </summary>
        public InfiniteListPopulator listPopulator;

        /// <summary>
        /// number of the item
        /// </summary>
        public int itemNumber;

        /// <summary>
        /// index da lista de dados
        /// </summary>
        public int itemDataIndex;

        /// <summary>
        /// Fetched in Start. CheckVisibilty assumes a BoxCollider sits on the same object.
        /// </summary>
        private BoxCollider thisCollider;

        internal abstract void SetData(GameObject go, int index);

        private void Start()
        {
            thisCollider = this.GetComponent<BoxCollider>();

            // Forces unit scale, whatever scale the item had when it was instantiated.
            transform.localScale = new Vector3(1f, 1f, 1f);

        }

        private void Update()
        {
            // Visibility is rechecked only while the panel still has vertical momentum. Once
            // scrolling stops, the last state is kept.
            if (Mathf.Abs(listPopulator.draggablePanel.currentMomentum.y) > 0)
            {
                CheckVisibilty();
            }
        }

        internal bool verifyVisibility()
        {
            return panel.IsVisible(backgroundSprite);
        }

        private void CheckVisibilty()
        {

            bool vis = verifyVisibility();

            //check if there is a change on visibility
            if (vis != isVisible)
            {
                isVisible = vis;
                thisCollider.enabled = isVisible;
                listPopulator.ItemVisible(itemNumber, isVisible);
            }
        }

    }
}
