/*
 * An empty MonoBehaviour component with no members besides a default constructor.
 */
using UnityEngine;

public class BuildInChannelMessageReceiver : MonoBehaviour{

    public BuildInChannelMessageReceiver() {
    }

}
