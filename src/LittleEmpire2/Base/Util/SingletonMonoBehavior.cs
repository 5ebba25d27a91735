using UnityEngine;

/// <summary>
/// One live component of type T. Instance finds the one in the scene or makes it on a new object
/// kept across scene loads. A second copy that wakes up finds isExist set and removes its object.
/// </summary>
public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// True on a copy that woke up while another instance already lived.
    /// </summary>
    protected bool isExist;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            isExist = true;
            Destroy(gameObject);
            return;
        }
        instance = this as T;
    }
}
