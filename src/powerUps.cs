/*
 * Manages the player's power-up inventory of up to three slots. Trigger pickups tagged speedup,
 * ball, fire and shieldpowerup raise a count for their type and show an icon in a slot recorded in
 * positions. The UI buttons set press flags, and Update uses each press once to start a speed
 * boost, launch a bomb forward or backward, shoot fire or raise the shield; fbutton also applies a
 * nitro boost directly. The counts are static and reset in Start, so every instance shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class powerUps : MonoBehaviour {
	
	public GameObject player,shield;
	public GameObject ballposition;
	private static int bombcount=0;
	private GameObject prefab;
	public static bool shieldon;
	private static int firecount=0;
	private static int fires=0;
	private GameObject fireprefab;
	private static int shieldcount=0;
	private static int PowerUpCount=0;
	private static int speedUpCount=0;
	/// <summary>
	/// Stays 0 until any power-up has been used; after that, pickups look for the first "null" slot
	/// instead of filling the slot at index PowerUpCount.
	/// </summary>
	private static int newpowerup=0;
	public GameObject[] shieldImg,bulletImg,bombImg,speedupImg,cars;
	/// <summary>
	/// flag gates the speed boost; flag1 and flag2 re-arm the Q and E bomb shots once the button or
	/// key is released.
	/// </summary>
	bool flag=true,flag1=true,flag2=true;
	bool qflag=false,eflag=false,sflag=false,fflag=false;
	bool wflag=false;
	/// <summary>
	/// Holds one entry per slot, either "speed", "bomb", "fire", "shield" or "null" for an empty
	/// slot, and each icon array is indexed by the same slot.
	/// </summary>
	string[] positions={"null","null","null"};
	public GameObject gas;
	// Use this for initialization
	void Start () {
		firecount=0;
		shieldcount=0;
		PowerUpCount=0;
		bombcount=0;
		fires=0;
		speedUpCount=0;
		newpowerup=0;
		shieldon=false;
		fireprefab = Resources.Load("fire") as GameObject;
	}
	public GameObject[] objects,powerup_btns;
	
	public void fbutton()
	{
		// flag is false during a boost and its cooldown, so a press then uses nothing.
		if(!flag) return;
		// These boosted values are restored to 5, 0.8, 1.5 and false by nos after ten seconds.
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().NoS = 100;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>()._gasInput = 8;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().boostInput = 20;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().useNOS = true;
		gas.gameObject.GetComponent<RCC_UIController>().pressing = true;
		transform.GetChild(0).gameObject.SetActive(true);	
		transform.GetChild(1).gameObject.SetActive(true);	
		// StartCoroutine cannot run on an inactive GameObject, so the restore is started only
		// while this object is active.
		if(this.gameObject.activeSelf)
		StartCoroutine(nos());
		// fflag also lets Update start speed(), which spends a speed-up charge if one is held.
		fflag=true;
	}
	// Nitro
	IEnumerator nos()
	{
		yield return new WaitForSeconds(10);
		transform.GetChild (0).gameObject.SetActive(false);
		transform.GetChild (1).gameObject.SetActive(false);
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().NoS=5;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>()._gasInput=0.8f;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().boostInput=1.5f;
		cars[CarSelection.index].GetComponent<RCC_CarControllerV3>().useNOS=false;
		gas.gameObject.GetComponent<RCC_UIController>().pressing = false;
	}
	public void fbuttonup()
	{
		if (speedUpCount==0){
			powerup_btns[2].SetActive(false);
		}
		fflag=false;
	}
	public void qbutton()
	{
		qflag=true;
	}
	public void qbuttonup()
	{
		if (bombcount==0){
			powerup_btns[0].SetActive(false);
		}
		flag1=true;
		qflag=false;
	}
	public void ebutton()
	{
		eflag=true;
	}
	public void ebuttonup()
	{
		if (bombcount==0){
			powerup_btns[0].SetActive(false);
		}
		flag2=true;
		eflag=false;
	}
	public void wbutton()
	{
		wflag=true;
	}
	public void wbuttonup()
	{
		if (fires==0){
			powerup_btns[4].SetActive(false);
		}
		wflag=false;
	}
	public void sbutton()
	{
		sflag=true;
	}
	public void sbuttonup()
	{
		if (shieldcount==0){
			powerup_btns[3].SetActive(false);
		}
		sflag=false;
	}
	// Update is called once per frame
	void Update () {
		// speed() keeps flag false for six seconds, so further presses are ignored until it has
		// finished.
		if(fflag && (flag) && (speedUpCount>0)){
			fflag=false;
			flag=false;
			StartCoroutine("speed");
		}
		if(qflag && (flag1))
		{
			qflag=false;
			flag1=false;
			// The car in first place has nobody ahead of it, so it launches the bomb backward
			// instead.
			if(GetComponent<VehicleManager>().pos!=1)
			ballshoot();
			else
			ballshootrev();
		}
		// Releasing the Q key also re-arms the shot, in the same way that qbuttonup does for the
		// on-screen button.
		if (Input.GetKeyUp(KeyCode.Q))
		{
			flag1=true;
		}
		if(eflag && (flag2))
		{
			eflag=false;
			flag2=false;
			ballshootrev();
		}
		if (Input.GetKeyUp(KeyCode.E))
		{
			flag2=true;
		}
		// firecount counts fire pickups, while fires counts the shots left, with three added per
		// pickup.
		if (wflag && (firecount>0))
		{
			wflag=false;
			fire();
		}
		if (sflag && (shieldcount>0))
		{
			sflag=false;
			for(int i=0;i<3;i++)
			{
				if (positions[i]=="shield")
				{
					positions[i]="null";
					shieldImg[i].gameObject.SetActive(false);
					break;
				}
			}
			// The shield stays on until other code clears shieldon or turns the shield off.
			newpowerup=shieldcount;
			shieldcount--;
			PowerUpCount--;
			shieldon=true;
			shield.gameObject.SetActive(true);
		}
	}
	private void fire()
	{
		GameObject fire = Instantiate(fireprefab);
		fire.transform.position = transform.position +ballposition.transform.forward * 5.0f;
		fire.transform.rotation =ballposition.transform.rotation;
		
		Rigidbody instantiatedProjectile = fire.GetComponent<Rigidbody>();
		instantiatedProjectile.velocity = ballposition.transform.forward * 300f;
		
		Destroy(fire,1);
	
		fires--;
		// A slot is freed after every three shots. For example, with two pickups firecount is 2
		// and fires is 6, so the third shot leaves fires at 3 and firecount drops to 1, and the
		// sixth shot leaves 0 and frees the last slot.
		if(firecount==1 && fires==0)
		{
			for(int i=0;i<3;i++)
			{
				if(positions[i]=="fire")
				{
					positions[i]="null";
					bulletImg[i].gameObject.SetActive(false);
					break;
				}
			}
			newpowerup=firecount;
			firecount--;
			PowerUpCount--;
			
		}
		else if(firecount==2 && fires==3)
		{
			for(int i=0;i<3;i++)
			{
				if(positions[i]=="fire")
				{
					positions[i]="null";
					bulletImg[i].gameObject.SetActive(false);
					break;
				}
			}
			newpowerup=firecount;
			firecount--;
			PowerUpCount--;
			
		}
		else if(firecount==3 && fires==6)
		{
			for(int i=0;i<3;i++)
			{
				if(positions[i]=="fire")
				{
					positions[i]="null";
					bulletImg[i].gameObject.SetActive(false);
					break;
				}
			}
			newpowerup=firecount;
			firecount--;
			PowerUpCount--;
			
		}
	}
	
	void ballshoot()
	{
		if(bombcount>0)
		{
		for(int i=0;i<3;i++)
			{
				if(positions[i]=="bomb")
				{
					positions[i]="null";
					bombImg[i].gameObject.SetActive(false);
					break;
				}
			}
		newpowerup=bombcount;
		bombcount--;
		PowerUpCount--;
		prefab = Resources.Load("ballshoot") as GameObject;
		// Sends the bomb at the car whose pos is 1; if no car in objects has pos 1, it falls back
		// to objects[0]. The target is a static on enemyfollow.
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i].GetComponent<VehicleManager>().pos == 1)
			{
				enemyfollow.target = objects[i].transform;
				break;
			}
			else if (i == (objects.Length - 1))
			{
				enemyfollow.target = objects[0].transform;
			}
		}
		GameObject go = Instantiate(prefab);
		// The bomb spawns 10 units ahead of the car; ballshootrev spawns it 8 units behind
		// instead.
		go.transform.position = transform.position + ballposition.transform.forward * 10.0f;
		}
	}
	void ballshootrev()
	{
		if(bombcount>0)
		{
		for(int i=0;i<3;i++)
			{
				if(positions[i]=="bomb")
				{
					positions[i]="null";
					bombImg[i].gameObject.SetActive(false);
					break;
				}
			}
		newpowerup=bombcount;
		bombcount--;
		PowerUpCount--;
		prefab = Resources.Load("ballshoot") as GameObject;
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i].GetComponent<VehicleManager>().pos == 1)
			{
				enemyfollow.target = objects[i].transform;
				break;
			}
			else if (i == (objects.Length - 1))
			{
				enemyfollow.target = objects[0].transform;
			}
		}
		GameObject go = Instantiate(prefab);
		go.transform.position = transform.position + ballposition.transform.forward * -8.0f;
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="speedup" && PowerUpCount<3)
		{
			powerup_btns[2].SetActive(true);
			// Until any power-up has been used, slots fill in order at index PowerUpCount, for
			// example 0, then 1, then 2. The PowerUpCount < 3 check caps the inventory at three
			// items.
			if(PowerUpCount>=0 && newpowerup==0)
			{
				speedupImg[PowerUpCount].gameObject.SetActive(true);
				positions[PowerUpCount]="speed";
			}
			else
			{
				for(int i=0;i<3;i++)
				{
					if(positions[i]=="null")
					{
						positions[i]="speed";
						speedupImg[i].gameObject.SetActive(true);
						break;
					}
				}
			}
			PowerUpCount++;
			speedUpCount++;
			// Picking up a speed-up turns NOS on straight away, and speed() turns it off five
			// seconds after the charge is used.
			cars[CarSelection.index].gameObject.GetComponent<RCC_CarControllerV3>().useNOS = true;
			col.gameObject.SetActive(false);
		}
		if(col.gameObject.tag=="ball" && PowerUpCount<3)
		{
			powerup_btns[0].SetActive(true);
			if(PowerUpCount>=0 && newpowerup==0)
			{
				bombImg[PowerUpCount].gameObject.SetActive(true);
				positions[PowerUpCount]="bomb";
			}
			else
			{
				for(int i=0;i<3;i++)
				{
					if(positions[i]=="null")
					{
						positions[i]="bomb";
						bombImg[i].gameObject.SetActive(true);
						break;
					}
				}
			}
			PowerUpCount++;
			bombcount++;
			flag1=true;
			col.gameObject.SetActive(false);
		}
		if(col.gameObject.tag=="fire" && PowerUpCount<3)
		{
			powerup_btns[4].SetActive(true);
			if(PowerUpCount>=0 && newpowerup==0)
			{
				bulletImg[PowerUpCount].gameObject.SetActive(true);
				positions[PowerUpCount]="fire";
			}
			else
			{
				for(int i=0;i<3;i++)
				{
					if(positions[i]=="null")
					{
						positions[i]="fire";
						bulletImg[i].gameObject.SetActive(true);
						break;
					}
				}
			}
			PowerUpCount++;
			firecount++;
			fires+=3;
			col.gameObject.SetActive(false);
		}
		if(col.gameObject.tag=="shieldpowerup" && PowerUpCount<3)
		{
			powerup_btns[3].SetActive(true);
			if(PowerUpCount>=0 && newpowerup==0)
			{
				shieldImg[PowerUpCount].gameObject.SetActive(true);
				positions[PowerUpCount]="shield";
			}
			else
			{
				for(int i=0;i<3;i++)
				{
					if(positions[i]=="null")
					{
						positions[i]="shield";
						shieldImg[i].gameObject.SetActive(true);
						break;
					}
				}
			}
			PowerUpCount++;
			shieldcount++;
			col.gameObject.SetActive(false);
		}
	}
	IEnumerator speed()
	{
		// Spends the charge and frees its slot at once, then turns NOS off after five seconds and
		// re-arms the boost one second after that.
		newpowerup=speedUpCount;
		speedUpCount--;
		if (speedUpCount==0){
			powerup_btns[2].SetActive(false);
		}
		for(int i=0;i<3;i++)
			{
				if(positions[i]=="speed")
				{
					positions[i]="null";
					speedupImg[i].gameObject.SetActive(false);
					break;
				}
			}
		PowerUpCount--;
		yield return new WaitForSeconds(5);
		cars[CarSelection.index].gameObject.GetComponent<RCC_CarControllerV3>().useNOS = false;
		yield return new WaitForSeconds(1);
		flag=true;
	}
	
}
