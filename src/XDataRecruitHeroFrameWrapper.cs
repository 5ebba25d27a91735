/*
 * Holds stat labels, skill sprites, text labels and a hero root, registering its GameObject with
 * the CodeUpdateManager singleton on Awake.
 */
using LittleEmpire2.GameLogic.Data;
using UnityEngine;

public class XDataRecruitHeroFrameWrapper : MonoBehaviour
{
    public UILabel attack;
    public UILabel defense;
    public UILabel moveSpeed;
    public UILabel distance;
    public UILabel hp;
    public UILabel attackSpeed;
    public UISprite[] skills;
    /// <summary>
    /// This field hides the inherited Object.name, so name inside this class means the label, not
    /// the object's name.
    /// </summary>
    public UILabel name;
    public UILabel desc;
    
    public GameObject heroRoot;
    
	void Awake()
	{
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
	}
	// Use this for initialization
	void Start ()
	{
	
	}
}
