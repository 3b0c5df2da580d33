using UnityEngine.SceneManagement;
using UnityEngine;

public class ZoomCam : MonoBehaviour {

    float minFov = 25f;
    float maxFov = 55f;
    float sensitivity = 10;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        float fov = Camera.main.fieldOfView;
        // Scrolling changes the view by ten degrees per unit of axis value. The result is clamped
        // to 25 to 55 degrees.
        fov += Input.GetAxis("Mouse ScrollWheel") * sensitivity;
        fov = Mathf.Clamp(fov, minFov, maxFov);
        Camera.main.fieldOfView = fov;


    }
}
