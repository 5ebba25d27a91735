/*
 * Plays a looping "Take 001" animation on each listed bird and destroys its own GameObject once
 * liftTime seconds have passed. Awake first copies settings from an XDataBirdController on the
 * same object, if one exists.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {

	public GameObject[] birds;

	public float liftTime = 3;
	
	// Use this for initialization
	void Start () {
		if (birds != null) {
			foreach (GameObject item in birds) {
				// A random start point in the cycle keeps the birds out of step.
				item.GetComponent<Animation>()["Take 001"].normalizedTime = Random.Range(0.0F,1.0F);
				item.GetComponent<Animation>().Play("Take 001");
				item.GetComponent<Animation>().wrapMode = WrapMode.Loop;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		liftTime -= Time.deltaTime;
		if(liftTime < 0){
			DestroyObject(gameObject);
		}
	}

    /// <summary>
    /// Awake runs before Start, so the copied birds list is the one Start animates.
    /// </summary>
    void Awake() {
        XDataBirdController xObj = GetComponent<XDataBirdController>();
        if (xObj != null) {
            enabled = xObj.enabled;
            birds = xObj.birds;
            liftTime = xObj.liftTime;
        }
    }
}
