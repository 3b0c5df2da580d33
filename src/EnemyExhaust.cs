/*
 * Empty behaviour; Start and Update do nothing.
 */
using UnityEngine;

public class EnemyExhaust : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}
}
