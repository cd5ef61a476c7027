/*
 * Builds the endless road scene out of pooled pieces. Init picks one of two building sets and lays
 * down maxRoad roads; each later road comes from an E_SpawnAddRoad event. Every road spawns a
 * building on each side, advances the shared gap, then may add cars, an oil can or item box, and a
 * sign. Rockets, arrows and extra buildings arrive by event. Start, pause and resume events switch
 * the IsStart flag on the player and on the cars.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SpiritFrame;



public class WorldGenerator : View
{
    public override string Name
    {
        get { return "V_WorldGenerator"; }
    }

    public Transform cars;
    public Transform signs;
    /// <summary>
    /// Selects the building set; its value becomes the digit after Building in pooled names.
    /// </summary>
    int MapNum = 0;

    private int maxRoad = 8; //在场景里同时最大出现的road

    private bool m_isGameStart;

    /// <summary>
    /// Scratch list of lanes 1 to 4, refilled and emptied within each CreateCarLogic call.
    /// </summary>
    private List<int> roadNum = new List<int>();

    /// <summary>
    /// Distance along the track where the next road and its buildings go; each spawned road adds
    /// 28.8.
    /// </summary>
    public float gap;

    #region Spawn

    public void Init()
    {
        m_isGameStart = false;
        // Range(0, 100) gives 0 to 99, so values 51 to 99 pick set 1, a 49 in 100 chance.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            MapNum = 1;
        }
        else
        {
            MapNum = 0;
        }
        //创造maxRoad个road
        for (int i = 0; i < maxRoad; i++)
        {
            // Every opening road uses the Road1 pool entry.
            int roadID = 1;
                
            SpawnRoad(roadID);
        }
        Singleton<AdManager>.Instance.viewGet();
        Singleton<Sound>.Instance.PlayBg("BgMusic");
    }

    public void SpawnRoad(int id)
    {

        string roadName = "Road" + id;
        GameObject roadGO = Singleton<Game>.Instance.ObjectPool.Spawn(roadName);
        roadGO.transform.SetParent(transform);
        Road road = roadGO.GetComponent<Road>();
        // Both buildings are placed at the same gap as this road. The gap must grow only after
        // them and before CreateCarLogic, whose thresholds read the new value.
        road.Init(gap);

        Debug.Log("Create Road");

        //创建road的同时创建左右两部building

        this.SpawnBuilding(true);
        this.SpawnBuilding(false);

        gap += 28.8f;

        CreateCarLogic(roadGO);

        CreateOilLogic(roadGO);

        #region Sign

        // Only rolls of 90 to 99 pass, so a road carries a sign one time in ten.
        if(UnityEngine.Random.Range(0,100) >= 90)
        {
            this.SpawnSign(roadGO);
        }

        #endregion
    }

    void CreateCarLogic(GameObject go)
    {
        roadNum.Add(1);
        roadNum.Add(2);
        roadNum.Add(3);
        roadNum.Add(4);

        // The upper bound is exclusive, so each road gets 1 to 3 cars.
        int num = UnityEngine.Random.Range(1, 4);

        for (int i = 0; i < num; i++)
        {
            // Drawn lanes are removed below, so two cars on one road never share a lane.
            int roadIndex = roadNum[UnityEngine.Random.Range(0, roadNum.Count)];

            // gap has already grown for this road. From a starting gap of 0, the first two roads
            // leave gap at 28.8 and 57.6 and get no cars; the third leaves 86.4 and is the first
            // that can get cars.
            if (gap > 60f && gap <= 500f)
            {
                SpawnCar(go, roadIndex);
            }
            else if(gap > 500f)
            {
                SpawnCar(go, roadIndex);
            }

            roadNum.Remove(roadIndex);

        }
        roadNum.Clear();
        
    }
    void CreateOilLogic(GameObject go)
    {
        // Rolls of 61 to 99 pass, so 39 roads in 100 get a pickup. Of those, 51 to 99 choose oil
        // and the rest a box, placed in lane 0 to 3.
        int ran = UnityEngine.Random.Range(0, 100);
        if (ran > 60)
        {
            int random = UnityEngine.Random.Range(0, 100);

            if (random > 50)
            {
                this.SpawnOil(go, UnityEngine.Random.Range(0, 4));
            }
            else
            {
                this.SpawnBox(go, UnityEngine.Random.Range(0, 4));
            }
        }
    }

    public void SpawnBuilding(bool right)
    {
        // Picks variant 1 to 14 of the current building set.
        int i = UnityEngine.Random.Range(1, 15);

        string buildingName = "Building" + MapNum + "_" + i;
        GameObject build = Singleton<Game>.Instance.ObjectPool.Spawn(buildingName);

        // Position is zeroed before the building is parented and given gap and its side.
        build.transform.position = Vector3.zero;

        build.transform.SetParent(transform);
        Building building = build.GetComponent<Building>();
        if (right)
        {
            building.Init(right, gap);
        }
        else
        {
            building.Init(right, gap);
        }

        Debug.Log("Create Building");
    }

    public void SpawnSign(GameObject road)
    {
        string signName = "Sign" + 1;
        GameObject signGO = Singleton<Game>.Instance.ObjectPool.Spawn(signName);
        signGO.transform.SetParent(signs);
        Sign sign = signGO.GetComponent<Sign>();
        sign.Init(road.transform.position.x, m_isGameStart);
    }

    public void SpawnCar(GameObject road, int roadNum)
    {
        int i = UnityEngine.Random.Range(1, 10);
        string carName = "Car" + i;
        GameObject car = Singleton<Game>.Instance.ObjectPool.Spawn(carName);
        car.transform.SetParent(cars);
        Car c = car.GetComponent<Car>();
        // Cars take the current start flag, since GameStart and GamePause only reach cars already
        // under cars.
        c.Init(road.transform.position.x, m_isGameStart, roadNum);
    }

    public void SpawnOil(GameObject road, int roadNum)
    {
        string oilName = "oilBox";
        GameObject oil = Singleton<Game>.Instance.ObjectPool.Spawn(oilName);
        oil.transform.SetParent(transform);
        // global:: names the type oil, which the local variable named oil would otherwise hide.
        global::oil o = oil.GetComponent<global::oil>();
        o.Init(road.transform.position.x, roadNum);
    }

    public void SpawnBox(GameObject road, int roadNum)
    {
        // targetedNum sets the ceiling of the roll: 1 or less gives 60, 2 gives 85, 3 to 5 give
        // 93, 6 to 9 give 98, and 10 or more give 100.
        int targetedNum = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().targetedNum;
        int boxNum = 0;
        if(targetedNum <= 1)
        {
            boxNum = 60;
        }else if (targetedNum < 3 && targetedNum > 1) {
            boxNum = 85;
        }else if(targetedNum < 6 && targetedNum >= 3)
        {
            boxNum = 93;
        }else if(targetedNum < 10 && targetedNum >= 6)
        {
            boxNum = 98;
        }else if(targetedNum >= 10)
        {
            boxNum = 100;
        }

        // The roll runs from 0 to boxNum minus 1. With targetedNum 2 it lands in 0 to 84, giving
        // box1 for 0 to 60 and box2 for 61 to 84. A ceiling of 60 always gives box1, and box5
        // needs a roll of 99, which only the 100 ceiling allows.
        int ran = UnityEngine.Random.Range(0, boxNum);

        if(ran <= 60)
        {
            boxNum = 1;
        }else if(ran > 60 && ran <= 85)
        {
            boxNum = 2;
        }else if(ran > 85 && ran <= 93)
        {
            boxNum = 3;
        }else if(ran > 93 && ran <= 98)
        {
            boxNum = 4;
        }else if(ran > 98)
        {
            boxNum = 5;
        }

        string boxName = "box" + boxNum;
        GameObject box = Singleton<Game>.Instance.ObjectPool.Spawn(boxName);
        box.transform.SetParent(transform);
        oil o = box.GetComponent<oil>();
        o.Init(road.transform.position.x, roadNum);
    }

    public void SpawnRocket(Vector3 shotPos)
    {
        string rocketName = "Rocket";
        GameObject rocket = Singleton<Game>.Instance.ObjectPool.Spawn(rocketName);
        rocket.transform.SetParent(transform);
        Rocket rk = rocket.GetComponent<Rocket>();
        rk.Init(shotPos);
    }

    public void SpawnTowards(float posX)
    {
        string towardsName = "arrow";
        GameObject towards = Singleton<Game>.Instance.ObjectPool.Spawn(towardsName);
        towards.transform.SetParent(transform);
        oil o = towards.GetComponent<oil>();
        // Arrows reuse the oil component with lane -1.
        o.Init(posX, -1);
    }

    #region MVC Event

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_SpawnRocket");
        AttentionEvents.Add("E_Towards");

        AttentionEvents.Add("E_SpawnAddRoad");
        AttentionEvents.Add("E_EnterScene");
        AttentionEvents.Add("E_GameStart");
        AttentionEvents.Add("E_SpawnAddBuilding");

        AttentionEvents.Add("E_Pause");
        AttentionEvents.Add("E_Resume");
        AttentionEvents.Add("E_Order");
        AttentionEvents.Add("E_Ready");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Towards":
                SpawnItemArgs tArg = (SpawnItemArgs)data;
                SpawnTowards(tArg.CurrentRoadX);
                break;
            case "E_SpawnRocket":
                RocketArgs argsR = (RocketArgs)data;
                SpawnRocket(argsR.ShotPos);
                break;
            case "E_SpawnAddRoad":
                SpawnItemArgs args = (SpawnItemArgs)data;
                SpawnRoad(args.RoadID);
                break;
            case "E_SpawnAddBuilding":
                SpawnItemArgs argSB = (SpawnItemArgs)data;
                SpawnBuilding(argSB.Towards);
                break;
            case "E_EnterScene":
                // Only entering scene 1 rebuilds the world.
                SceneArgs se = data as SceneArgs;
                if (se.SceneIndex == 1)
                {
                    
                    Init();
                }
                break;
            case "E_GameStart":
                GameStart();
                break;
            case "E_Pause":
            // The pause, order and ready events all stop the player and cars; E_Resume restarts
            // them the same way E_GameStart does.
            case "E_Order":
            case "E_Ready":
                GamePause();
                break;
            case "E_Resume":
                GameStart();
                break;
        }
    }
    #endregion
    #endregion

    void GameStart()
    {
        m_isGameStart = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().IsStart = true;
        // Only the player and children of cars are switched; signs keep the flag they were given
        // at spawn.
        foreach (Transform item in cars)
        {
            item.GetComponent<Car>().IsStart = true;
        }
    }

    void GamePause()
    {
        m_isGameStart = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().IsStart = false;
        foreach (Transform item in cars)
        {
            item.GetComponent<Car>().IsStart = false;
        }
    }
}
