/*
 * Tracks which entry of WaypointManager's Cp array a car must reach next and its distance to that
 * entry, and shows pos in tpos. Entering the trigger of that entry advances currentCp, wrapping to
 * 0 after the last.
 */
using UnityEngine.UI;
using UnityEngine;

public class VehicleManager : MonoBehaviour {
    Transform[] cp;
    public GameObject Wp;
    public float distance;
    public int pos;
    public int currentCp = 0;
    bool finished = false;
    public Text tpos,nametxt;
    Vector3 pos1, pos2;

	void Start () {
        cp = Wp.GetComponent<WaypointManager>().Cp;
	}

    private void FixedUpdate()
    {
        if (!finished)
        {
            // Only z is compared, so sideways offset is ignored: a car at z 40 and a target at z
            // 100 give distance 60.
            pos1 = new Vector3(0, 0, transform.position.z);
            pos2 = new Vector3(0, 0, cp[currentCp].transform.position.z);
            distance = Vector3.Distance(pos1, pos2);
        }
		
		tpos.text = "" + pos;
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Cp" && coll.gameObject == cp[currentCp].gameObject)
        {
            if (currentCp < cp.Length - 1)
            {
                currentCp++;
            }
            else
            {
                currentCp = 0;
            }
        }
    }
}
