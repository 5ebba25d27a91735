/*
 * Plays each of a set of particle effects once, at its own delay, after another component sets
 * start to true. Start stops every effect and marks none as played. LateUpdate then plays each
 * unplayed effect whose time is below the elapsed time plus timeAdjust. The times array needs at
 * least as many entries as effects.
 */
using UnityEngine;

public class CGEffectDelayPlayer : MonoBehaviour {

    public GameObject[] effects;
    public float[] times;
    private bool[] played;
    public float timeAdjust = 0;
    private float delayTime = 0;
    public bool start = false;
    void Start () {
        played = new bool[effects.Length];
        for(int i=0;i<effects.Length;i++)
        {
            StopEffect(effects[i]);
            played[i] = false;
        }
	}

    void StopEffect(GameObject obj)
    {
        ParticleSystem[] systems = obj.GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem system in systems)
        {
            system.Stop();
        }
    }
	
	// Update is called once per frame
	void LateUpdate () {
        if (start)
        {
            for (int i = 0; i < effects.Length; i++)
            {
                // For example, with times[i] = 2 and timeAdjust = 0.5, the effect plays once
                // delayTime passes 1.5. The first check runs before any time is added.
                if (!played[i] && times[i] < (delayTime + timeAdjust))
                {
                    PlayEffect(effects[i]);
                    played[i] = true;
                }
            }

            delayTime += Time.deltaTime;
        }
	}

    void PlayEffect(GameObject obj)
    {
        ParticleSystem[] systems = obj.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in systems)
        {
            // Clearing first removes leftover particles before the effect restarts.
            system.Clear();
            system.Play();
        }
    }
}
