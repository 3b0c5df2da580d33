using UnityEngine.SceneManagement;
using UnityEngine;

public class WaypointManager : MonoBehaviour
{

    /// <summary>
    /// Ordered checkpoints. Racers copy this array in Start, so it must be filled in the inspector.
    /// </summary>
    public Transform[] Cp;

    // Use this for initialization
    void Start()
    {
    }
}
