/*
 * Holds two scene references; Start and Update are empty.
 */
using UnityEngine;

public class Gun : MonoBehaviour {


	public GameObject player;
	public GameObject spawnpos;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
