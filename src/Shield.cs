using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Shield : MonoBehaviour
{
    bool timing = false;

    void Awake()
    {
    
    }

    void Start () {
		
	}
	void Update () {

        // Either holder's flag starts a ten-second timer on a shield that has none running, the
        // one just turned on. Clearing the flag means one timer per activation.
        if (powerUps.flag4 && !timing)
        {
            timing = true;
            StartCoroutine("wait");
            powerUps.flag4 = false;
        }
        if (PowerUpsEnemy.flag4 && !timing)
        {            
            timing = true;
            StartCoroutine("wait");
            PowerUpsEnemy.flag4 = false;
        }
    }
    IEnumerator wait()
    {

        yield return new WaitForSeconds(10f);
        timing = false;
        gameObject.SetActive(false);
    }
}
