/*
 * Ranks six cars about once a second and, on every physics step, writes each car's place into
 * VehicleManager.pos and its name into the names board. When nothing is pending, FixedUpdate
 * starts Pos, which waits one second and runs FindPos. FindPos sorts temp by currentCp from high
 * to low, breaks ties by the smaller distance, and clears pending when it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PositionManager : MonoBehaviour {
	public GameObject[] cars;
	public GameObject[] playercars;
	public GameObject[] temp;
	public Text[] names;
	public static bool ranking = true;
	bool pending;
	// Use this for initialization
	void Start () {
		ranking = true;
		// temp refers to the same array as cars, so replacing slot 0 also replaces it in cars,
		// which puts the player's chosen car in the race.
		temp = cars;
		temp[0] = playercars[CarSelection.index];      
	}
	IEnumerator FindPos()
	{
		// The count of six is fixed, so temp and names each need at least six entries.
		for (int i = 0; i < 6; i++)
		{
			int min = i;
			for (int j = i; j < 6; j++)
			{
				// Each match is swapped straight into slot i, so slot i holds the best car seen so
				// far; for example, currentCp values 2,5,3 become 5,2,3 after the pass for i = 0.
				if (temp[j].GetComponent<VehicleManager>().currentCp > temp[i].GetComponent<VehicleManager>().currentCp) 
				{
					min = j;
					GameObject swap = temp[min];
					temp[min] = temp[i];
					temp[i] = swap;
				}
				else if (temp[j].GetComponent<VehicleManager>().currentCp == temp[i].GetComponent<VehicleManager>().currentCp && temp[j].GetComponent<VehicleManager>().distance < temp[i].GetComponent<VehicleManager>().distance)
				{
					min = j;
					GameObject swap = temp[min];
					temp[min] = temp[i];
					temp[i] = swap;
				}
			} 
		}
		yield return null;
		// Clearing pending lets FixedUpdate schedule the next ranking, about one second later.
		pending = false;
	}	
	void FixedUpdate () {
		if (!pending){ StartCoroutine(Pos());
		pending = true;}
		// ranking is static and reset in Start, so other scripts can stop position updates.
		if (ranking){
		for (int i = 0; i < 6; i++)
		{
			temp[i].GetComponent<VehicleManager>().pos = (i + 1);
			names[i].text = temp[i].GetComponent<VehicleManager>().nametxt.text;
		}
		}
	}
	IEnumerator Pos()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(FindPos());
	}
}
