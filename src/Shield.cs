using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Shield : MonoBehaviour
{

    void Awake()
    {
    
    }

    void Start () {
		
	}
	void Update () {

        // Either holder's flag starts a ten-second timer. Clearing the flag means one timer per
        // activation.
        if (powerUps.flag4)
        {
            StartCoroutine("wait");
            powerUps.flag4 = false;
        }
        if (PowerUpsEnemy.flag4)
        {            
            StartCoroutine("wait");
            PowerUpsEnemy.flag4 = false;
        }
    }
    IEnumerator wait()
    {

        yield return new WaitForSeconds(10f);
        gameObject.SetActive(false);
    }
}
