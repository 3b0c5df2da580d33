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
        if (powerUps.shieldon && !timing)
        {
            timing = true;
            StartCoroutine("wait");
            powerUps.shieldon = false;
        }
        if (PowerUpsEnemy.shieldon && !timing)
        {            
            timing = true;
            StartCoroutine("wait");
            PowerUpsEnemy.shieldon = false;
        }
    }
    IEnumerator wait()
    {

        yield return new WaitForSeconds(10f);
        timing = false;
        gameObject.SetActive(false);
    }
}
