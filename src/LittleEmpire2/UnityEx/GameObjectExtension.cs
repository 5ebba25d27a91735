using UnityEngine;

namespace LittleEmpire2.UnityEx
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// The object's component of type T, added when it has none.
        /// </summary>
        public static T EnsureComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// The components of type T on the object and under it, inactive ones included.
        /// </summary>
        public static T[] GetAllComponentsInChildren<T>(this GameObject go) where T : Component
        {
            return go.GetComponentsInChildren<T>(true);
        }

        public static void SetLayerRecursively(this GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                SetLayerRecursively(child.gameObject, layer);
            }
        }

        /// <summary>
        /// Destroys every child. They are taken off the object at once, so a grid laid out in the
        /// same frame no longer counts them.
        /// </summary>
        public static void RemoveAllChildren(this GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                RemoveChild(child);
            }
        }

        /// <summary>
        /// Destroys the objects under go that carry a T. includeInactive false keeps the inactive
        /// ones, such as an item template kept under a grid.
        /// </summary>
        public static void RemoveChildrenWithComponent<T>(this GameObject go, bool includeInactive) where T : Component
        {
            foreach (T component in go.GetComponentsInChildren<T>(includeInactive))
            {
                if (component != null && component.gameObject != go)
                {
                    RemoveChild(component.transform);
                }
            }
        }

        private static void RemoveChild(Transform child)
        {
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}
