/*
 * Moves an object forward each frame while turning it toward a target shared by all instances; it
 * is removed on touching a shield, or half a second after showing its second child when it hits an
 * enemy or wall.
 */
using UnityEngine;
using System.Collections;

public class enemyfollow : MonoBehaviour {

	public float moveSpeed = 3;
	public float rotationSpeed = 3;

	/// <summary>
	/// Static, so setting it once steers every instance; Update reads it each frame, so it must be
	/// set first.
	/// </summary>
	public static Transform target;

	private Transform myTransform;

	private bool flag;
	void Awake()
		{
		myTransform = transform;
		}

	void Start ()
		{
		}

	void Update () 
		{
		
		myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

		myTransform.rotation = Quaternion.Slerp (myTransform.rotation, 
			Quaternion.LookRotation (target.position - myTransform.position), 
			rotationSpeed * Time.deltaTime);

		}

	void OnTriggerEnter(Collider col)
		{
		if (col.gameObject.tag == "shield") 
			{
			Destroy (gameObject);
			}

		}

	void OnCollisionEnter(Collision col)
		{
		if (col.gameObject.tag == "enemy") 
			{
			transform.GetChild (1).gameObject.SetActive (true);
			StartCoroutine ("destroy");
			}

		if (col.gameObject.tag == "wall") 
			{
			transform.GetChild (1).gameObject.SetActive (true);
			StartCoroutine ("destroy");
			}

		}


	IEnumerator destroy()
		{
		yield return new WaitForSeconds (0.5f);
		Destroy (this.gameObject);
		}

	
}
