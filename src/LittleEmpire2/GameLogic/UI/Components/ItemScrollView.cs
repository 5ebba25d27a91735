/*
 * Shows item sprites cloned from a template inside a grid, with one shared count label. AddItem
 * instantiates the template under the grid and records the clone, RemoveAllItems destroys every
 * recorded clone, and UpdateGridLayout asks the grid to reposition its children. AddItem does not
 * reposition, so callers call UpdateGridLayout after adding.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.UI.Components
{
    public class ItemScrollView : MonoBehaviour
    {
        public UIGrid Grid;
        public UISprite ItemSprite;
        public UILabel countLabel;

        private List<GameObject> itemObjectList = new List<GameObject>();

        void Start()
        {
            var selfSprite = GetComponent<UISprite>();
            // Cells are square at 1.5 times this object's sprite height, for example 60 for a
            // height of 40.
            Grid.cellWidth = Grid.cellHeight = selfSprite.height * 1.5f;
            UpdateGridLayout();
        }

        public void AddItem(string spriteName, int count)
        {
            // The template itself stays in place and is never destroyed by RemoveAllItems.
            GameObject itemObj = Instantiate(ItemSprite.gameObject);
            itemObj.SetActive(true);
            itemObj.transform.parent = Grid.transform;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localRotation = Quaternion.identity;
            itemObjectList.Add(itemObj);

            UISprite spriteComponent = itemObj.GetComponent<UISprite>();
            spriteComponent.spriteName = spriteName;

            // The single label is overwritten, so it shows the count from the last AddItem call.
            countLabel.text = count.ToString();
        }

        public void RemoveAllItems()
        {
            foreach (var obj in itemObjectList)
            {
                Destroy(obj);
            }
            itemObjectList.Clear();
        }

        public void UpdateGridLayout()
        {
            Grid.Reposition();
        }

        void Awake()
        {

            XDataItemScrollView c = GetComponent<XDataItemScrollView>();
            if (null != c)
            {
                this.enabled = c.enabled;
                Grid = c.Grid;
                ItemSprite = c.ItemSprite;
                countLabel = c.countLabel;
            }
        }
    }
}
