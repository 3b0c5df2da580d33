/*
 * Runs pickups and power-ups for a car that waitforballshoot retags as "enemy" after each bomb.
 * OnTriggerEnter fills three HUD slots, tracked by positions and PowerUpCount, and raises a
 * per-type counter. Update then spends what is held on its own: boosts through speed and
 * waitfornos, bombs through waitforballshoot, and fire shots whenever a raycast from ballposition
 * meets a "Player" or "enemy" object. A held shield is spent when a "ballshoot" or "fireshoot"
 * trigger touches the car. Coroutines time each effect and raise the flags that let Update start
 * the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;


    public class PowerUpsEnemy : MonoBehaviour
    {
        int bombcount = 0;
        public GameObject ballposition;
        GameObject prefab;
        /// <summary>
        /// Static, so every PowerUpsEnemy shares one value with each other; Shield.Update reads it,
        /// starts its ten-second timer and sets it back to false.
        /// </summary>
        public static bool shieldon = false;
        bool flag = false;
        /// <summary>
        /// Raised by a bomb pickup and at the end of waitforballshoot; Update clears it whenever it
        /// checks for a bomb to launch.
        /// </summary>
        bool flag1 = false;
        /// <summary>
        /// Number of fire slots while shooting is enabled; fire sets it to 0 for three seconds
        /// after every shot and parks the real count in pausedfirecount.
        /// </summary>
        int firecount = 0;
        /// <summary>
        /// Shots left across all fire slots, three per pickup; fire frees a slot each time this
        /// falls to three times one less than firecount.
        /// </summary>
        int fires = 0;
        GameObject fireprefab;
        int shieldcount = 0;
        /// <summary>
        /// Occupied slots, 0 to 3; every pickup branch needs it below 3 and every use lowers it.
        /// </summary>
        int PowerUpCount = 0;
        public GameObject shield;
        int speedUpCount = 0;
        bool boosting = false;

        bool flag2 = true;
        public float range = 100f;
        public GameObject[] shieldImg;
        public GameObject[] bulletImg;
        public GameObject[] bombImg;
        public GameObject[] speedupImg;
        /// <summary>
        /// Stays 0 until the first power-up is used. Each use sets it to that type's count before
        /// the decrement, which is at least 1, so later pickups search for the first "null" slot
        /// instead of taking index PowerUpCount.
        /// </summary>
        int newpowerup = 0;
        /// <summary>
        /// Slot contents are "null", "speed", "bomb", "fire" or "shield"; index i lines up with
        /// index i of the four image arrays.
        /// </summary>
        string[] positions = new string[3] { "null", "null", "null" };
        /// <summary>
        /// 1 while no launch is pending; Update sets it to 0 before starting waitforballshoot,
        /// which sets it back to 1, so only one launch runs at a time.
        /// </summary>
        int bombready = 1;

        int pausedfirecount;
        // Use this for initialization
        void Start()
        {
        firecount = 0;
        shieldcount = 0;
        PowerUpCount = 0;
        bombcount = 0;
        fires = 0;
        speedUpCount = 0;
        newpowerup = 0;
        // shieldon is static, so it keeps its value across scene loads unless it is cleared here.
        shieldon = false;
            fireprefab = Resources.Load("fire") as GameObject;
        }

        // Update is called once per frame
        void Update()
        {
            // flag is raised by nosactive three seconds after a speed pickup unless a boost is
            // running, and by speed one second after a boost ends. Clearing it first allows only
            // one boost per raise, so boosts never overlap.
            if (flag && speedUpCount > 0)
            {
                flag = false;

                StartCoroutine("speed");
                StartCoroutine("waitfornos");
            }

            // A launch is scheduled only when flag1 is up and no launch is pending. flag1 is
            // cleared either way, and waitforballshoot raises it again, so a pickup made while a
            // launch is pending is handled afterwards.
            if (bombcount > 0 && flag1)
            {
                flag1 = false;
                if (bombready == 1)
                {
                    bombready = 0;
                    StartCoroutine(waitforballshoot());
                }
            }
            // While firecount is above 0, each frame casts a ray along ballposition's forward for
            // up to range units; a hit on a "Player" or "enemy" object fires one shot.
            if (firecount > 0)
            {
                RaycastHit hit;

                if (Physics.Raycast(ballposition.transform.position, ballposition.transform.forward, out hit, range))
                {
                    if (hit.transform.tag == "Player" || hit.transform.tag == "enemy")
                    {
                        fire();
                    }
                }
            }
        }


        /// <summary>
        /// Launches one shot 5 units ahead at 200 units per second, removes it after 1 second,
        /// spends it from fires, and frees a fire slot once a whole pickup's three shots are gone.
        /// </summary>
        void fire()
        {
            GameObject shot = Instantiate(fireprefab);
            shot.transform.position = transform.position + (ballposition.transform.forward * 5f);
            shot.transform.rotation = ballposition.transform.rotation;

            Rigidbody rb = shot.GetComponent<Rigidbody>();
            rb.velocity = ballposition.transform.forward * 200f;

            Destroy(shot, 1f);

            fires--;
           
            // Example: two fire pickups give firecount 2 and fires 6. The third shot leaves fires
            // at 3, which matches the firecount == 2 branch, so one "fire" slot is cleared and
            // firecount becomes 1. The sixth shot then matches this first branch.
            if (firecount == 1 && fires == 0)
            {                
                for (int i =0;i<3;i++)
                {
                    if(positions[i]== "fire")
                    {
                        positions[i] = "null";
                        bulletImg[i].gameObject.SetActive(false);
                        break;
                    }
                }
                newpowerup = firecount;
                firecount--;
                PowerUpCount--;
            }
            else if (firecount == 2 && fires == 3)
            {                
                for (int i = 0; i < 3; i++)
                {
                    if(positions[i] == "fire")
                    {
                        positions[i] = "null";
                        bulletImg[i].gameObject.SetActive(false);
                        break;
                    }
                }
                newpowerup = firecount;
                firecount--;
                PowerUpCount--;
            }
            else if (firecount == 3 && fires == 6)
            {               
                for (int i = 0; i < 3; i++)
                {
                    if(positions[i] == "fire")
                    {
                        positions[i] = "null";
                        bulletImg[i].gameObject.SetActive(false);
                        break;
                    }
                }
                
                newpowerup = firecount;
                firecount--;
                PowerUpCount--;
            }
            // Zeroing firecount stops Update from shooting. After three seconds, nextfire restores
            // it from pausedfirecount, but only if shots remain; a fire pickup meanwhile adds to it.
            pausedfirecount = firecount;
            firecount = 0;
            StartCoroutine("nextfire");
        }

        IEnumerator nextfire()
        {
            yield return new WaitForSeconds(3f);
            if (fires > 0)
            {
                firecount = pausedfirecount;
            }
        }



        /// <summary>
        /// Spends one bomb: clears the first "bomb" slot, lowers the counts and spawns
        /// ballshootforEnemy 10 units ahead along ballposition's forward. Does nothing when
        /// bombcount is 0.
        /// </summary>
        void ballshoot()
        {
            if (bombcount > 0)
            {
                
                for (int i = 0; i < 3; i++)
                {
                    if(positions[i] == "bomb")
                    {
                        positions[i] = "null"; 
                        bombImg[i].gameObject.SetActive(false);
                        break;
                    }
                }
                newpowerup = bombcount;
                bombcount--;
                PowerUpCount--;
                prefab = Resources.Load("ballshootforEnemy") as GameObject;
                GameObject ball = Instantiate(prefab);
                ball.transform.position = transform.position + ballposition.transform.forward * 10;
            }
        }
        /// <summary>
        /// Same as ballshoot, except the ball spawns 8 units behind, opposite ballposition's
        /// forward.
        /// </summary>
        void ballshootrev()
        {
            if (bombcount > 0)
            {               
                for (int i = 0; i < 3; i++)
                {
                    if(positions[i]== "bomb")
                    {
                        positions[i] = "null";
                        bombImg[i].gameObject.SetActive(false);
                        break;
                    }
                }               
                newpowerup = bombcount;
                bombcount--;
                PowerUpCount--;
                prefab = Resources.Load("ballshootforEnemy") as GameObject;
                GameObject ball = Instantiate(prefab);
                ball.transform.position = transform.position + ballposition.transform.forward * -8;

            }
        }
        private void OnTriggerEnter(Collider col)
        {
            // && binds tighter than ||, so this means either shot tag while shieldcount is above
            // 0; a hit with no shield held does nothing here.
            if (col.gameObject.tag == "ballshoot" && shieldcount > 0 || col.gameObject.tag == "fireshoot" && shieldcount > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (positions[i] == "shield")
                    {
                        positions[i] = "null";
                        shieldImg[i].gameObject.SetActive(false);
                        break;
                    }
                }
                newpowerup = shieldcount;
                shieldcount--;
                PowerUpCount--;
                shieldon = true;
                shield.gameObject.SetActive(true);


            }
            // The slot is chosen by index PowerUpCount until newpowerup is set, then by the first
            // "null" slot. Example: with slots 0 to 2 full, using the bomb in slot 0 leaves
            // PowerUpCount at 2. Index 2 would overwrite a full slot, so the search picks slot 0.
            if (col.gameObject.tag == "speedup" && PowerUpCount < 3)
            {
                if(PowerUpCount >= 0 && newpowerup == 0)
                {
                    speedupImg[PowerUpCount].gameObject.SetActive(true);
                    positions[PowerUpCount] = "speed";
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (positions[i] == "null")
                        {
                            positions[i] = "speed";
                            speedupImg[i].gameObject.SetActive(true);
                            break;
                        }
                    }
                }
                PowerUpCount++;
                speedUpCount++;
                StartCoroutine("nosactive");

                // useNOS turns on at pickup, at least three seconds before a boost can start;
                // speed turns it off five seconds into the boost.
                gameObject.GetComponent<RCC_CarControllerV3>().useNOS = true;
                col.gameObject.SetActive(false);
            }

            if (col.gameObject.tag == "ball" && PowerUpCount < 3)
            {
                if (PowerUpCount >= 0 && newpowerup == 0)
                {
                    bombImg[PowerUpCount].gameObject.SetActive(true);
                    positions[PowerUpCount] = "bomb";
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (positions[i] == "null")
                        {
                            positions[i] = "bomb";
                            bombImg[i].gameObject.SetActive(true);
                            break;
                        }
                    }
                }
                PowerUpCount++;
                bombcount++;
                flag1 = true;
                col.gameObject.SetActive(false);
            }

            if (col.gameObject.tag == "fire" && PowerUpCount < 3)
            {
                if (PowerUpCount >= 0 && newpowerup == 0)
                {
                    bulletImg[PowerUpCount].gameObject.SetActive(true);
                    positions[PowerUpCount] = "fire";
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (positions[i] == "null")
                        {
                            positions[i] = "fire";
                            bulletImg[i].gameObject.SetActive(true);
                            break;
                        }
                    }
                }
                PowerUpCount++;
                // A pickup during the pause after a shot, with firecount 0 and shots left, is
                // added to the parked count so nextfire restores it.
                if (firecount == 0 && fires > 0) pausedfirecount++; else firecount++;
                // Each pickup is worth exactly three shots, which the slot-freeing checks in fire
                // depend on.
                fires = fires + 3;
                col.gameObject.SetActive(false);
            }
            if (col.gameObject.tag == "shieldpowerup" && PowerUpCount < 3)
            {                
                if (PowerUpCount >= 0 && newpowerup == 0)
                {
                    shieldImg[PowerUpCount].gameObject.SetActive(true);
                    positions[PowerUpCount] = "shield";
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (positions[i] == "null")
                        {
                            positions[i] = "shield";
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
        /// <summary>
        /// Runs one boost. It frees a "speed" slot at once, waits five seconds and turns useNOS
        /// off, then one second later clears boosting and raises flag so Update can start the next
        /// held boost.
        /// </summary>
        IEnumerator speed()
        {
            boosting = true;

            for (int i = 0; i < 3; i++)
            {
                if (positions[i] == "speed")
                {
                    positions[i] = "null";
                    speedupImg[i].gameObject.SetActive(false);
                    break;
                }
            }
            newpowerup = speedUpCount;
            speedUpCount--;
            PowerUpCount--;

            yield return new WaitForSeconds(5f);            
            gameObject.GetComponent<RCC_CarControllerV3>().useNOS = false;
            yield return new WaitForSeconds(1f);
            boosting = false;
            flag = true;
        }
        IEnumerator nosactive()
        {
            yield return new WaitForSeconds(3f);
            if (!boosting) flag = true;
        }
        /// <summary>
        /// Launches one bomb three seconds after Update schedules it, then waits 6.5 more seconds
        /// before re-arming, so launches are at least 9.5 seconds apart.
        /// </summary>
        IEnumerator waitforballshoot()
        {
            yield return new WaitForSeconds(3f);
            // For half a second around the launch the car is tagged "abc", so checks for "enemy",
            // such as the raycast in Update, do not match it. When VehicleManager.pos is 1 the
            // bomb goes behind.
            gameObject.tag = "abc";
            if (GetComponent<VehicleManager>().pos != 1)
            {
                ballshoot();
            }
            else
            {
                ballshootrev();
            }
            yield return new WaitForSeconds(0.5f);
            gameObject.tag = "enemy";
            yield return new WaitForSeconds(6f);
            flag1 = true;
            bombready = 1;
        }
        
        /// <summary>
        /// Saves the controller's speed, maxEngineRPM, engineTorque and steerAngle at call time,
        /// sets fixed higher values for five seconds, then restores them. This depends on boosts
        /// never overlapping, which Update's flag handling ensures.
        /// </summary>
        IEnumerator waitfornos()
        {
            float sp = GetComponent<RCC_CarControllerV3>().speed;
            float rpm = GetComponent<RCC_CarControllerV3>().maxEngineRPM;
            float tor = GetComponent<RCC_CarControllerV3>().engineTorque;
            float steerangle = GetComponent<RCC_CarControllerV3>().steerAngle;
            GetComponent<RCC_CarControllerV3>().speed = 450f;
            GetComponent<RCC_CarControllerV3>().steerAngle = 100;
            GetComponent<RCC_CarControllerV3>().maxEngineRPM = 45000f;
            GetComponent<RCC_CarControllerV3>().engineTorque = 15000f;
            yield return new WaitForSeconds(5f);
            GetComponent<RCC_CarControllerV3>().speed = sp;
            GetComponent<RCC_CarControllerV3>().maxEngineRPM = rpm;
            GetComponent<RCC_CarControllerV3>().engineTorque = tor;
            GetComponent<RCC_CarControllerV3>().steerAngle = steerangle;
        }
    }
