/*
 * Creates the CodeUpdateObject prefab from Resources and then binds itself with the
 * CodeUpdateManager singleton, both in Awake.
 */
using UnityEngine;

public class XDataMainStarter : MonoBehaviour
{
    // Use this for initialization
    void Awake ()
    {
        Object obj = Instantiate(Resources.Load("CodeUpdateObject")) as GameObject;        
        // Renaming drops the "(Clone)" suffix that Instantiate appends to the copy's name.
        obj.name = "CodeUpdateObject";

        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
	
	void Start ()
	{
	    	
	}
}
