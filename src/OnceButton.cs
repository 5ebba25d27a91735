
/// <summary>
/// Disables its own collider on click and re-enables it once more than five seconds have passed,
/// blocking repeat presses.
/// </summary>
public class OnceButton : UnityEngine.MonoBehaviour {
    private float time;

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        // The timer runs every frame even while the collider is enabled, so the lockout can end
        // sooner than five seconds after a click.
        time += LittleEmpire2.App.Clock.DeltaTimeSec;
        if (time > 5f) {
            time = 0;
            GetComponent<UnityEngine.BoxCollider>().enabled = true;
        }
    }

    private void OnClick() {
        GetComponent<UnityEngine.BoxCollider>().enabled = false;
    }
}
