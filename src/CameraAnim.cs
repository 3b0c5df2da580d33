using UnityEngine;
using System.Collections;

/// <summary>
/// Camera move after a purchase: CarSelection hides its canvas and starts anim, which shows the
/// canvas again once the car-selection camera's animation has run.
/// </summary>
public class CameraAnim : MonoBehaviour
{
		public Animator cam;

		public IEnumerator anim()
		{
			cam.SetTrigger ("buy");
			yield return new WaitForSeconds (2f);
			GetComponent<CarSelection> ().canv.SetActive (true);
		}
}
