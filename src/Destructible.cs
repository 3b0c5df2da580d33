/*
 * Clicking the object's collider swaps it for destroyedVersion at the same position and rotation.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Destructible : MonoBehaviour
{

    public GameObject destroyedVersion;

    void OnMouseDown()
    {
        Instantiate(destroyedVersion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
