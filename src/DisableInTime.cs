using UnityEngine;

/// <summary>
/// Deactivates its object DisableAfterSeconds after the value is set or the object is shown again,
/// so an overlay goes away even when the tween that should hide it never finishes.
/// </summary>
public class DisableInTime : MonoBehaviour
{
    private float disableAfterSeconds;
    private float secondsLeft;

    public float DisableAfterSeconds
    {
        get { return disableAfterSeconds; }
        set
        {
            disableAfterSeconds = value;
            secondsLeft = value;
        }
    }

    void OnEnable()
    {
        secondsLeft = disableAfterSeconds;
    }

    void Update()
    {
        secondsLeft -= Time.deltaTime;
        if (secondsLeft <= 0f)
            gameObject.SetActive(false);
    }
}
