/*
 * Draws a frame-rate label from 1/deltaTime, sampled about every 0.6 seconds while timeScale is 1,
 * and "Pause" otherwise.
 */
using UnityEngine;
using System.Collections;

public class Fps : MonoBehaviour {

private float count;  
private string label = "";

IEnumerator  Start()  
{  
GUI.depth = 2;  
while(true){  
if(Time.timeScale==1)
{
	yield return new WaitForSeconds(0.1f);  
	count = 1 / Time.deltaTime;  
	label = "FPS :" + Mathf.Round(count); 
}
else {
	label = "Pause" ; 
      }
	yield return new WaitForSeconds(0.5f);  
}   
}  

void OnGUI() {

GUI.Label(new Rect(5, 40, 100, 25), label); 

}

}
