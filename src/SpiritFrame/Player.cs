/*
 * Drives the player car in a runner where x is forward distance and z is lane position. Update is
 * gated by IsStart and isDead. It eases the camera pull-back (farCamera) and the pitch
 * (carRotationX) from the gas and brake flags, and maps arrow keys in the Windows editor.
 * FixedUpdate turns those flags, together with speed, steering and the nitrogen timer, into motion
 * and counts down time and fuel. When the order distance runs out, it posts the result and starts
 * a new order. Trigger and collision handlers, matched on object names, feed fuel, box counts and
 * car contacts into the same fields. Stats come from StaticData's PlayerInfo, so that data must be
 * loaded before Start.
 */
using UnityEngine;

namespace SpiritFrame
{
    internal class Player : ApplicationBase<Player> 
    {
        /// <summary>
        /// These are only defaults; Start and Reset replace acceleration, maxSpeed and torgueSpeed
        /// with the car's table stats.
        /// </summary>
        float acceleration = 0.3f;
        /// <summary>
        /// Speed lost per step when coasting (A), and when braking or settling back after a boost
        /// (B).
        /// </summary>
        float decelerationA = 0.05f;
        float decelerationB = 0.2f;
        float maxSpeed = 22f;
        /// <summary>
        /// Pickup counts for box1 to box5, sent with each completed order and then cleared.
        /// </summary>
        int[] boxNum = new int[5];

        Transform camera;
        public Transform[] carModelArray;
        Vector3 InitCar;
        public  float speed;
        /// <summary>
        /// Seconds left for the current order; starts at 30 and is replaced with each new order.
        /// </summary>
        public float OnTime;
        float torgueSpeed = 0.55f;
        float maxTorgueSpeed = 10f;
        /// <summary>
        /// Each fixed step keeps 90% of torgue, which gives steering inertia and lets it decay
        /// after release.
        /// </summary>
        float torgueFriction = 0.9f;
        bool gasSpeed;  //加速
        bool brakeSpeed; //减速
        bool brakeSpeed2;
        public float minSpeed;
        public GameObject nitrogenObj1;
        public GameObject nitrogenObj2;
        float torgue;
        bool isShake = true;
        /// <summary>
        /// Extra distance the camera trails behind the car on x; it grows while accelerating.
        /// </summary>
        float farCamera;
        /// <summary>
        /// Pitch in degrees, written to the car model's local x rotation every fixed step; it is
        /// negative while accelerating.
        /// </summary>
        float carRotationX;
        Rigidbody rb;
        bool isStart;
        public bool IsStart
        {
            get
            {
                return isStart;
            }

            set
            {
                isStart = value;
            }
        }
        bool isDead;

        //减速变量
        float AddY;
        //加速
        float gasY;
        //正常
        float normalY;

        /// <summary>
        /// Serves as the rocket spawn point and as a scratch transform for the steering tilt.
        /// </summary>
        public Transform rocketPos;
        //点击
        bool touchRight; bool touchLeft;
        Transform carModel;

        public UnityEngine.UI.Text RunNum;
        public UnityEngine.UI.Text RunNum2;
        public UnityEngine.UI.Image RunBar;
        /// <summary>
        /// The fuel gauge is split into equal bars. OilNum is the index of the bar now draining,
        /// OilReal is the fuel left in that bar, and BarReal is one bar's capacity, all in seconds
        /// of driving.
        /// </summary>
        public UnityEngine.UI.Image[] OilBar;
        float OilMax;
        float OilTotal;
        int OilNum;
        float OilReal;
        float BarReal;
        public RectTransform barTit;
        /// <summary>
        /// Distance left on the current order; targetReal is the full distance, and targetTime is
        /// the OnTime the order started with.
        /// </summary>
        float runReal;
        public int targetReal;
        public int targetedNum;
        float targetTime;
        /// <summary>
        /// Total distance driven; Start and Reset set it back to 0.
        /// </summary>
        float runTotal;
        //加速炸弹
        float nitrogenSpeed;
        float nitrogenAcc;

        /// <summary>
        /// 0-based index into carModelArray; table ids are this value plus 1.
        /// </summary>
        int currSelect;

        /// <summary>
        /// Switches to car id, which is 1-based (id 1 uses carModelArray[0]). It hides the previous
        /// model and loads the new car's stats.
        /// </summary>
        public void Reset(int id)
        {
            runTotal = 0;
            carModelArray[currSelect].gameObject.SetActive(false);
            carModelArray[id - 1].gameObject.SetActive(true);
            currSelect = id - 1;
            carModel = carModelArray[id - 1];
            InitCar = carModel.localEulerAngles;
            nitrogenObj1.SetActive(false);
            nitrogenObj2.SetActive(false);

            maxSpeed = Game.Instance.StaticData.PlayerInfo[id].speed;
            acceleration = Game.Instance.StaticData.PlayerInfo[id].acceleration;
            torgueSpeed = Game.Instance.StaticData.PlayerInfo[id].handLing;
            // A boost adds 10% of top speed, so 22 becomes 24.2 while it lasts, plus 2
            // acceleration.
            nitrogenSpeed = maxSpeed * 0.1f;
            nitrogenAcc = 2f;
        }

        // Use this for initialization
        public void Start () 
        {
            for (int i = 0; i < OilBar.Length; i++)
            {
                OilBar[i].fillAmount = 1;
            }
            RunBar.fillAmount = 0;

            OilMax = Game.Instance.StaticData.PlayerInfo[Saver.GetRole()].oil;
            OilTotal = OilMax;
            OilNum = OilBar.Length - 1;
            

            isDead = false;
            OnTime = 30;
            targetTime = OnTime;
            runTotal = 0;

            currSelect = Saver.GetRole() - 1;
            carModelArray[Saver.GetRole() - 1].gameObject.SetActive(true);
            maxSpeed = Game.Instance.StaticData.PlayerInfo[Saver.GetRole()].speed;
            acceleration = Game.Instance.StaticData.PlayerInfo[Saver.GetRole()].acceleration;
            torgueSpeed = Game.Instance.StaticData.PlayerInfo[Saver.GetRole()].handLing;
            nitrogenSpeed = maxSpeed * 0.1f;
            nitrogenAcc = 2f;
            // The first order's distance uses car 1's speed, not the selected car's; speed 20
            // gives 20*5*20 = 2000.
            targetReal = (int)(Game.Instance.StaticData.PlayerInfo[1].speed * 5 * 20);
            runReal = targetReal;
            // Fuel is split evenly over the bars: oil 60 over 4 bars gives BarReal 15 s each, and
            // the last bar (OilNum 3) drains first.
            OilReal = OilTotal / OilBar.Length;
            BarReal = OilTotal / OilBar.Length;
            carModel = carModelArray[Saver.GetRole() - 1];
            InitCar = carModel.localEulerAngles;
            camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
            rb = GetComponent<Rigidbody>();

            SpawnItemArgs spawnArgs = new SpawnItemArgs();
            // Predicts where the order ends on x. Each step runReal drops by speed*0.1 while x
            // grows by speed*2*dt, so speed cancels out; 2000 left at dt 0.02 gives
            // 2000/0.1*2*0.02 = 800 units ahead.
            spawnArgs.CurrentRoadX = this.transform.position.x + (runReal / 0.1f) * 2f * Time.fixedDeltaTime;
            SendEvent("E_Towards", spawnArgs);
        }

        // Update is called once per frame
        public void Update () 
        {
            // Nothing changes until IsStart is set; once the car is dead, only the engine sound is
            // stopped, every frame.
            if (!isStart)
                return;
            if (isDead)
            {
                Sound.Instance.PlayEffectStop();
                return;
            }
            if (gasSpeed)
            {
                // The camera pulls back by 0.0005 per frame, up to about 0.04.
                if (farCamera <= 0.04f)
                    farCamera += 0.0005f;
                // Tilts the nose up in growing steps: gasY of 0.01, 0.02 and 0.03 moves
                // carRotationX to -0.01, -0.03 and -0.06. Once the pitch passes -0.4, the step
                // resets.
                if (carRotationX >= -0.4f)
                {
                    gasY += 0.01f;
                    brakeSpeed2 = false;
                    carRotationX -= gasY;
                }
                else
                {
                    if (gasY > 0)
                        gasY -= 0.01f;
                    gasY = 0;
                }
            }
            if (brakeSpeed)
            {
                // Braking draws the camera back in by 0.001 per frame, clamped at 0.
                if (farCamera > 0)
                {
                    if (farCamera - 0.001f > 0)
                        farCamera -= 0.001f;
                    else
                        farCamera = 0;
                }
                if (!brakeSpeed2)
                {
                    // Pitches forward by 0.2 per frame, up to about 0.6, while speed is still
                    // above minSpeed.
                    if (speed > minSpeed && carRotationX < 0.6f)
                    {
                        carRotationX += 0.2f;
                    }
                }
                else
                {
                    if (carRotationX - AddY > 0)
                    {
                        AddY += 0.01f;
                        speed -= AddY;
                        carRotationX -= AddY;
                    }
                    else
                    {
                        AddY = 0;
                        carRotationX = 0;
                    }
                }

            }
            // Coasting eases the camera in with a growing step normalY (0.00001, 0.00002, ...);
            // normalY restarts once the camera is home.
            if (!gasSpeed && !brakeSpeed)
            {
                if (farCamera > 0)
                {
                    // This holds whenever speed is at or above minSpeed, which FixedUpdate
                    // enforces; at equality the float division gives infinity.
                    if (farCamera > farCamera - (farCamera / (speed - minSpeed)))
                    {
                        normalY += 0.00001f;
                        farCamera -= normalY;
                    }
                }
                else
                    normalY = 0;
                if (carRotationX != 0)
                {
                    // A negative pitch climbs back by 0.01 per frame until it is within normalY of
                    // zero; a positive pitch snaps straight to 0.
                    if (System.Math.Abs(carRotationX) - carRotationX >= 0)
                    {
                        if (carRotationX + normalY > 0)
                        {
                            carRotationX = 0;
                        }
                        else
                        {
                            carRotationX += 0.01f;
                        }
                    }
                    else
                    {
                        if (carRotationX - normalY < 0)
                        {
                            carRotationX = 0;
                        }
                        else
                        {
                            carRotationX -= 0.01f;
                        }
                    }
                }
            }
            // Arrow keys drive the same entry points as the touch buttons, but only in the Windows
            // editor. GetKey re-enters every frame while a key is held, and GetKeyUp releases it.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (Input.GetKey(KeyCode.RightArrow))
                    rightEnter();
                if (Input.GetKey(KeyCode.LeftArrow))
                    leftEnter();
                if (Input.GetKeyUp(KeyCode.RightArrow))
                    rightExit();
                if (Input.GetKeyUp(KeyCode.LeftArrow))
                    leftExit();
                if (Input.GetKey(KeyCode.UpArrow))
                    gasEnter();
                if (Input.GetKeyUp(KeyCode.UpArrow))
                    gasExit();
            }
        }
        /// <summary>
        /// The touch buttons set flags that FixedUpdate reads to steer.
        /// </summary>
        public void rightEnter()
        {
            touchRight = true;
        }
        public void leftEnter()
        {
            touchLeft = true;
        }

        public void rightExit()
        {
            touchRight = false;
        }

        public void leftExit()
        {
            touchLeft = false;
        }

        public void FixedUpdate () 
        {
            // The camera follows before the start and death checks, so it tracks the car even
            // while idle. It sits 6 units behind plus farCamera, 2.6 up and 0.2 across.
            camera.position = new Vector3(transform.position.x - 6 - farCamera, transform.position.y + 2.6f, transform.position.z + 0.2f);
            if (!isStart)
                return;

            if (isDead)
                return;
            if (speed < minSpeed)
            {
                speed = minSpeed;
            }

            // Order clock. At 0, the coin text from the Run UI is parsed as the score and the game
            // ends, and the current step still runs to completion.
            OnTime -= Time.fixedDeltaTime;
            SendEvent("E_UpdateTime");
            if (OnTime <= 0)
            {
                Utilities.Instance.UpdateScore(int.Parse(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Run").GetComponent<UIRun>().texCoin.text));
                Utilities.Instance.OnGameOver();
                isDead = true; 
            }
            nitrogenReduce();
            // The engine loop switches to the faster sound at speed 8.
            if (speed >= 8)
            {
                Sound.Instance.StopEffectAlways("CarEngine_1");
                Sound.Instance.PlayEffectAlways("CarEngine_2");
            }
            else
            {
                Sound.Instance.StopEffectAlways("CarEngine_2");
                Sound.Instance.PlayEffectAlways("CarEngine_1");
            }
            // Braking removes 0.2 per step. At minSpeed, once AddY is 0, speed is pinned there and
            // braking ends.
            if (brakeSpeed) {
                if (speed > minSpeed)
                {
                    speed -= decelerationB;
                }
                else {
                    if (AddY == 0) { 
                        if (speed < minSpeed)
                        {
                            speed += decelerationB;
                        }
                        else
                        {
                            speed = minSpeed;
                            brakeSpeed = false;
                        }
                    }
                }
            }
           else if (!gasSpeed)
            {
                // Coasting loses 0.05 per step, down to minSpeed.
                if (speed > minSpeed)
                {
                    speed -= decelerationA;
                }
                else
                {
                    speed = minSpeed;
                }
            }
            else if (speed <= maxSpeed)
            {
                // The gas gain shrinks with the square of speed. With minSpeed 5, speed 10 and
                // acceleration 0.3, the gain is 0.5^2*0.3 = 0.075. One step can overshoot
                // maxSpeed.
                speed += minSpeed / speed * (minSpeed / speed) * acceleration;
            }
            else if(nitrogenTime >= 5)
            {
                // Above maxSpeed after the 5 s boost has ended, speed falls by 0.2 per step and
                // snaps to maxSpeed; during a boost it holds.
                if (speed - decelerationB < maxSpeed)
                {
                    speed = maxSpeed;
                }
                else
                {
                    speed -= decelerationB;
                }
            }
            //按下右键
            {
                if (touchRight)
                {
                    // Right steering drives torgue negative by torgueSpeed per step, capped near
                    // -maxTorgueSpeed. With friction 0.9, a held key settles at -9*torgueSpeed,
                    // for example -4.95 for 0.55.
                    if (torgue > -maxTorgueSpeed)
                    {
                        torgue -= torgueSpeed;  //最大横向速度， 加入惯性
                    }
                    rocketPos.Rotate(new Vector3(0, -torgue / 3.14f * 180f, 0), Space.World);
                    // The pose is rebuilt from InitCar every step and then rolled about world z by
                    // -torgue*0.08 degrees (torgue -5 gives 0.4); the model copies the result.
                    rocketPos.localEulerAngles = InitCar;
                    rocketPos.Rotate(new Vector3(0, 0, -torgue * 0.08f), Space.World);
                    carModel.transform.localEulerAngles = rocketPos.localEulerAngles;
                }
            }

            //按下左键
            {
                if (touchLeft)
                {
                    // Left steering mirrors right steering with a positive torgue.
                    if (torgue < maxTorgueSpeed)
                    {
                        torgue += torgueSpeed;
                    }
                    rocketPos.Rotate(new Vector3(0, -torgue / 3.14f * 180f, 0), Space.World);
                    rocketPos.localEulerAngles = InitCar;
                    rocketPos.Rotate(new Vector3(0, 0, -torgue * 0.08f), Space.World);
                    carModel.transform.localEulerAngles = rocketPos.localEulerAngles;
                }
            }
            torgue *= torgueFriction;
            ScoreArgs args = new ScoreArgs();
            // Speed is reported as speed*10, so 22.3 becomes 223.
            args.Speed = (int)(speed * 10);
            SendEvent("EV_UpdateSpeed", args);
            // Forward motion is set directly on x. Lane motion goes through the rigidbody's z
            // velocity of torgue*35*dt; for example, 4.95 at dt 0.02 gives about 3.47.
            float posX = transform.position.x + speed * 2f * Time.fixedDeltaTime;
            float verticalSpeed = torgue*35 * Time.fixedDeltaTime;
            transform.position = new Vector3(posX, transform.position.y, transform.position.z);
            transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, verticalSpeed);
            // The camera is placed again after the move so it uses this step's position.
            camera.position = new Vector3(transform.position.x - 6 - farCamera, transform.position.y + 2.6f, transform.position.z + 0.2f);
            carModel.localEulerAngles = new Vector3(carRotationX, carModel.localEulerAngles.y, carModel.localEulerAngles.z);
            // Distance and fuel drain only while the progress marker is shown: speed*0.1 metres
            // and dt seconds per step.
            if (barTit.gameObject.activeSelf)
            {
                runReal -= speed * 0.1f;
                runTotal += speed * 0.1f;
                OilReal -= Time.fixedDeltaTime;
                OilTotal -= Time.fixedDeltaTime;
                
            }
            // An empty bar is zeroed, and draining moves to the previous bar with a full bar's
            // worth. Running out of bars ends the game and returns before OilBar[-1] is touched.
            if (OilReal <= 0f)
            {
                OilBar[OilNum].fillAmount = 0f;
                OilReal = BarReal;
                OilNum--;
                if (OilNum < 0)
                {
                    Utilities.Instance.UpdateScore(int.Parse(GameObject.FindGameObjectWithTag("UI").transform.FindChild("Run").GetComponent<UIRun>().texCoin.text));
                    Utilities.Instance.OnGameOver();
                    isDead = true;
                    return;
                }
            }
            OilBar[OilNum].fillAmount = OilReal / BarReal;
            if (runReal <= 0)
            {
                int newRunReal = 0;
                int newTargetTime = 0;
                // The next order grows with the orders completed. Distance is car 1's speed*5
                // times 20 for 0-2 orders, 35 for 3-5, 50 for 6-9 and 60 from 10 on. Time is 30,
                // 40, 50 or 60 plus 0-9 s. For example, speed 20 after 4 orders gives 3500 and
                // 40-49 s.
                if (targetedNum < 3)
                {
                    newRunReal = (int)(Game.Instance.StaticData.PlayerInfo[1].speed * 5 * 20);
                    newTargetTime = 30 + UnityEngine.Random.Range(0, 10);
                }
                else if (targetedNum < 6 && targetedNum >= 3)
                {
                    newRunReal = (int)(Game.Instance.StaticData.PlayerInfo[1].speed * 5 * 35);
                    newTargetTime = 40 + UnityEngine.Random.Range(0, 10);
                }
                else if (targetedNum < 10 && targetedNum >= 6)
                {
                    newRunReal = (int)(Game.Instance.StaticData.PlayerInfo[1].speed * 5 * 50);
                    newTargetTime = 50 + UnityEngine.Random.Range(0, 10);
                }
                else
                {
                    newRunReal = (int)(Game.Instance.StaticData.PlayerInfo[1].speed * 5 * 60);
                    newTargetTime = 60 + UnityEngine.Random.Range(0, 10);
                }

                OrderArgs orderArgs = new OrderArgs();
                orderArgs.box1 = boxNum[0];
                orderArgs.box2 = boxNum[1];
                orderArgs.box3 = boxNum[2];
                orderArgs.box4 = boxNum[3];
                orderArgs.box5 = boxNum[4];
                orderArgs.coin = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Run").GetComponent<UIRun>().texCoin.text;
                orderArgs.completeNum = targetedNum + 1;
                // Time used on this order: the starting OnTime minus what is left.
                orderArgs.completeTime = targetTime - OnTime;
                // The chained assignments set targetReal and OnTime while they fill the event.
                orderArgs.newOrderDis = targetReal = newRunReal;
                orderArgs.newOrderTime = OnTime = newTargetTime;
                SendEvent("E_Order", orderArgs);
                targetedNum++;
                // Gas is released, so the new order begins without the gas flag.
                gasSpeed = false;
                boxNum[0] = 0;
                boxNum[1] = 0;
                boxNum[2] = 0;
                boxNum[3] = 0;
                boxNum[4] = 0;
                targetTime = OnTime;
                runReal = targetReal;
                SpawnItemArgs spawnArgs = new SpawnItemArgs();
                spawnArgs.CurrentRoadX = this.transform.position.x + (runReal / 0.1f) * 2f * Time.fixedDeltaTime;
                SendEvent("E_Towards", spawnArgs);
                SendEvent("E_TotalComplete");
                SendEvent("E_OnceComplete");
            }
            // With 2000 total and 500 left, the bar fills to 0.75 and the marker sits at
            // 0.75*width - width/2, for example 100 on a 400-wide bar.
            RunBar.fillAmount = 1 - (runReal / targetReal);
            barTit.localPosition = new Vector2((1 - (runReal / targetReal)) * RunBar.GetComponent<RectTransform>().sizeDelta.x - RunBar.GetComponent<RectTransform>().sizeDelta.x / 2,
                barTit.localPosition.y);
            RunNum.text = (int)runReal + "m";
            RunNum2.text = (int)runReal + "m";

            // Forces a garbage collection about once per second of fixed time.
            if (GcTime > 1)
            {
                GcTime = 0;
                System.GC.Collect();
            }
            else
            {
                GcTime += Time.fixedDeltaTime;
            }
        }
        float GcTime;
        void OnCollisionEnter(Collision other)
        {
            if (isDead)
                return;
            if (other.gameObject.name.Contains("Car"))
            {

                SendEvent("E_OnceTouch");
                // Pushes the other car with 2.5 times own speed (10 gives 25); the Car component
                // must sit on the collider's parent.
                other.collider.transform.parent.GetComponent<Car>().TouchSpeed((speed * 2) + (speed / 2), 0.5f);
            }
        }
        void OnCollisionStay(Collision other)
        {
            if (isDead)
                return;
            if (other.gameObject.name.Contains("Car"))
            {
                // While the car is pressed against another car, speed is pinned to minSpeed every
                // physics step.
                speed = minSpeed;
            }
           
        }
        void OnTriggerEnter(Collider other)
        {
            if (isDead)
                return;
            // Names are tested in this order with case-sensitive Contains, so the first match
            // wins.
            if (other.gameObject.name.Contains("Trigger"))
            {
                other.transform.parent.GetComponent<Car>().SendMessage("Across");
            }
            else if (other.gameObject.name.Contains("oilBox"))
            {
                other.GetComponent<oil>().DeleteThis();
                // Refuelling adds 20% of OilMax truncated to an int, capped at OilMax.
                if (OilMax * 0.2f + OilTotal > OilMax)
                {
                    OilTotal = OilMax;
                }
                else
                {
                    OilTotal += (int)(OilMax*0.2f);
                }
                // Rebuilds the gauge from OilTotal. With OilMax 60 and 4 bars, 20 left plus 12
                // gives 32, so OilNum is 2 and OilReal is 2: bars 0 and 1 are full and bar 2 is at
                // 2/15. When fuel is full, the -1 keeps OilNum at 3 instead of 4.
                if (OilTotal == OilMax)
                    OilNum = (int)(OilTotal / BarReal) - 1;
                else
                    OilNum = (int)(OilTotal / BarReal);
                if (OilTotal == OilMax)
                    OilReal = BarReal;
                else
                    OilReal = OilTotal - (BarReal * OilNum);
                for (int i = 0; i < OilNum; i++)
                {
                    OilBar[i].fillAmount = 1f;
                }
                OilBar[OilNum].fillAmount = OilReal / BarReal;
            }
            else if (other.gameObject.name.Contains("box1"))
            {
                // Each box pickup is removed through its oil component and counted by type.
                other.GetComponent<oil>().DeleteThis();
                boxNum[0]++;
            }
            else if (other.gameObject.name.Contains("box2"))
            {
                other.GetComponent<oil>().DeleteThis();
                boxNum[1]++;
            }
            else if (other.gameObject.name.Contains("box3"))
            {
                other.GetComponent<oil>().DeleteThis();
                boxNum[2]++;
            }
            else if (other.gameObject.name.Contains("box4"))
            {
                other.GetComponent<oil>().DeleteThis();
                boxNum[3]++;
            }
            else if (other.gameObject.name.Contains("box5"))
            {
                other.GetComponent<oil>().DeleteThis();
                boxNum[4]++;
            }
        }

        //踩油门
        public void gasEnter()
        {
            gasSpeed = true;
        }

        //离开油门
        public void gasExit()
        {
            gasSpeed = false;
        }

        float nitrogenTime = 0f;
        /// <summary>
        /// Counts boost time up to 5 s. After that, every step restores the car's base maxSpeed and
        /// acceleration and hides the flames.
        /// </summary>
        void nitrogenReduce()
        {
            if (nitrogenTime < 5)
            {
                nitrogenTime += Time.fixedDeltaTime;
            }
            else
            {
                maxSpeed = Game.Instance.StaticData.PlayerInfo[currSelect + 1].speed;
                acceleration = Game.Instance.StaticData.PlayerInfo[currSelect + 1].acceleration;
                nitrogenObj1.SetActive(false);
                nitrogenObj2.SetActive(false);
            }

        }
        /// <summary>
        /// Each call adds the bonus again, so two boosts within 5 s stack until nitrogenReduce
        /// restores the base stats.
        /// </summary>
        public  void nitrogen()
        {
            nitrogenObj1.SetActive(true);
            nitrogenObj2.SetActive(true);
            maxSpeed += nitrogenSpeed;
            acceleration += nitrogenAcc;
            nitrogenTime = 0f;
        }

       public void rocketShot()
        {
            // The rocket spawns at rocketPos through the E_SpawnRocket event.
            RocketArgs args = new RocketArgs();
            args.ShotPos = rocketPos.position;
            SendEvent("E_SpawnRocket", args);
        }
    }
}
