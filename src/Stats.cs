using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// A car is locked until its save key "plane" plus id is non-zero. GetInt returns 0 for a missing
/// key.
/// </summary>
public class Stats : MonoBehaviour {
    public static bool flag = true;

    public bool locked;
    public int id;
    public int price;
    public float Speed;
    public float Acc;
    public float Handling;
    public float brake;    
    public float rpm;


    void Awake () {
		// Each unlocked car writes its id to "carno". The value kept is from whichever unlocked
		// car wakes last. Ids outside 1 to 4 keep the locked value set in the inspector.
		if(id == 1)
        {
            if(PlayerPrefs.GetInt("plane1") == 0)
            {
                locked = true;
            }
            else
            {
                locked = false;
                PlayerPrefs.SetInt("carno", 1);
            }
        }
        else if (id == 2)
        {
            if (PlayerPrefs.GetInt("plane2") == 0)
            {
                locked = true;
            }
            else
            {
                locked = false;
                PlayerPrefs.SetInt("carno", 2);
            }
        }
        else if (id == 3)
        {
            if (PlayerPrefs.GetInt("plane3") == 0)
            {
                locked = true;
            }
            else
            {
                locked = false;
                PlayerPrefs.SetInt("carno", 3);
            }
        }
        else if (id == 4)
        {
            if (PlayerPrefs.GetInt("plane4") == 0)
            {
                locked = true;
            }
            else
            {
                locked = false;
                PlayerPrefs.SetInt("carno", 4);
            }
        }

	}

	// Update is called once per frame
	void Update () {
		
	}
}
