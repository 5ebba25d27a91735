using UnityEngine;

/// <summary>
/// Prefab-side half of GemItemFrame: the gem's name, icon, count and description.
/// </summary>
public class XDataGemItemFrame : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite icon;
    public UILabel countLabel;
    public UILabel descriptionLabel;

    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
