/*
 * While the mouse drags the object, it turns about the world up axis by Mouse X times rotspeed,
 * scaled by Deg2Rad.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class rotObj : MonoBehaviour
{
    private Vector3 myLastKnownSpeed;

    public float rotspeed = 20f;
    bool flag = false;
    void OnMouseDrag()
    {
        float rotX = Input.GetAxis("Mouse X") * rotspeed * Mathf.Deg2Rad;
        transform.RotateAround(Vector3.up, -rotX);

        // Holds the latest drag's per-frame rates, with Mouse Y as x and negated Mouse X as z.
        myLastKnownSpeed = new Vector3(Input.GetAxis("Mouse Y") * rotspeed * Time.deltaTime, 0, -Input.GetAxis("Mouse X") * rotspeed * Time.deltaTime);

    }
    void OnMouseUp()
    {
        flag = true;
    }
    void OnMouseDown()
    {
        flag = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
