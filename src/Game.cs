/*
 * Defines the argument objects carried by framework events and the Game application object that
 * owns the shared pool, sound, data and atlas components. Game persists across scene loads, caches
 * those singletons, registers and fires the start-up command, and tracks a GameState. Scene
 * changes go through LoadScene, which announces the exit of the current scene and stores optional
 * arguments. Once Unity reports the new scene loaded, an enter-scene event carries those
 * arguments, or fresh ones, with SceneIndex set to 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class OrderArgs
{
    public string coin;
    public int box1;
    public int box2;
    public int box3;
    public int box4;
    public int box5;
    public int completeNum;
    public float completeTime;
    public int newOrderDis;
    public float newOrderTime;
}

public class RocketArgs
{
    public Vector3 ShotPos;
    public Sprite RocketImg;
}

public class SceneArgs
{
    public int SceneIndex;
    public int JoinNum;
}

public class ScoreArgs
{
    public int Score;
    public int HiScore;
    public int ScoreChange;
    public int CoinChanged;
    public int TotalCoins;
    public int Speed;
    public float Fill;
}

public class SpawnItemArgs
{
    public int BlockID;
    public int RoadID;
    public int BuildingID;
    public bool Towards;
    public float CurrentRoadX;
}

public class UnlockArgs
{
    public bool isRandom;
    public int id;
    public bool isUnlock;
    public float fill;
    public string text;
    public int Price;
}

public class Enums
{
}

[RequireComponent(typeof(ObjectPool))]
[RequireComponent(typeof(StaticData))]
[RequireComponent(typeof(Atlas))]
[RequireComponent(typeof(Sound))]
public class Game : ApplicationBase<Game>
{

    [HideInInspector]
    public ObjectPool ObjectPool;
    [HideInInspector]
    public Sound Sound;
    [HideInInspector]
    public StaticData StaticData;
    [HideInInspector]
    public Atlas Atlas;
    public GameState state;

    private int screenshotCount;
    private SceneArgs loadArgs;

    void Start()
    {
        UnityEngine.Application.targetFrameRate = 60;
        // Keeping this object across scene loads keeps the sceneLoaded subscription made in
        // OnEnable alive, so each LoadScene is followed by an E_EnterScene event.
        DontDestroyOnLoad(gameObject);

        ObjectPool = Singleton<ObjectPool>.Instance;
        Sound = Singleton<Sound>.Instance;
        StaticData = Singleton<StaticData>.Instance;
        Atlas = Singleton<Atlas>.Instance;

        // Registration comes first so that the E_StartUp sent next can reach StartUpCommand.
        RegisterController("E_StartUp", typeof(StartUpCommand));

        SendEvent("E_StartUp", null);




    }
    public void ChangeState(GameState st)
    {
        Debug.Log("Change state to: " + st);
        state = st;
    }


    // Update is called once per frame
    void Update()
    {
        // LoadScene sets Init; the next frame moves the state on to Meun.
        if (state == GameState.Init)
        {
            ChangeState(GameState.Meun);
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            Debug.Break();
            screenshotCount++;
            // The second argument is a supersize factor, so the screenshot is saved at twice the
            // screen resolution.
            Application.CaptureScreenshot("Screenshot" + screenshotCount + ".png", 2);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Break();
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }


    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if (loadArgs == null)
        {
            SceneArgs scArgs = new SceneArgs();
            scArgs.SceneIndex = 1;
            SendEvent("E_EnterScene", scArgs);
        }
        else
        {
            loadArgs.SceneIndex = 1;
            SendEvent("E_EnterScene", loadArgs);
        }
    }


    public void LoadScene(int level,object data = null)
    {
        // data must be a SceneArgs or null, otherwise the cast throws; the stored object is reused
        // by OnLevelFinishedLoading, which overwrites its SceneIndex.
        loadArgs = (SceneArgs)data;
        SceneArgs sArgs = new SceneArgs();
        sArgs.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        SendEvent("E_ExitScene", sArgs);

        SceneManager.LoadScene(level);

        ChangeState(GameState.Init);
    }


}
