/*
 * On contact from a body tagged enemy or Player, switches the finish line's box collider on and
 * this one off.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public GameObject finish;

	void OnTriggerEnter(Collider col)
		{

		if(col.gameObject.tag == "enemy" || col.gameObject.tag == "Player")
			{
			finish.gameObject.GetComponent<BoxCollider> ().enabled = true;
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			}


		}

}
