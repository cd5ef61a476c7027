// The engine's part of the game: the scenes and prefabs that the Unity project would load, built in
// code on the engine's stand-in. The program and the tests start the game from here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SpiritFrame;

public static class Scenes
{
    /// <summary>
    /// The builders' positions in the array pair with the scene indexes used by SceneManager, so
    /// LoadScene(0) here builds BuildGame. The save file and platform are set before that load. The
    /// game is then run for one second.
    /// </summary>
    public static void Start(string saveFile)
    {
        Host.Scenes = new Action[] { BuildGame, BuildRun };
        Host.Platform = RuntimePlatform.Android;
        Host.SaveFile = saveFile;
        SceneManager.LoadScene(0);
        Host.Run(1f);
    }

    // Scene 0: one object, kept across loads, with Game and the services it requires.
    static void BuildGame()
    {
        // The prefab objects are created before the Game object and its components.
        Prefabs();
        new GameObject("Game", typeof(Game), typeof(ObjectPool), typeof(StaticData), typeof(Atlas), typeof(Sound), typeof(Utilities), typeof(AdManager));
    }

    // Lanes run along x at z 3.8, 1.2, -1.2 and -3.8; the player drives between the middle two.
    static void Prefabs()
    {
        // The solid road box is 28.8 long in x and 12 wide in z, so it spans the lanes out to z
        // ±3.8. It sits at y -1.
        GameObject road = Box(new GameObject("Road1", typeof(Road)), new Vector3(28.8f, 0.2f, 12f), false);
        road.tag = "road";
        road.transform.position = new Vector3(0f, -1f, 0f);
        Host.Prefab(road);
        // Two sets of 14 make 28 buildings, named Building0_1 through Building1_14.
        for (int set = 0; set < 2; set++)
            for (int i = 1; i <= 14; i++)
                Host.Prefab(Box(new GameObject("Building" + set + "_" + i, typeof(Building)), new Vector3(20f, 10f, 8f), false));
        // Cars Car1 to Car9 each get three children: a solid body, a NearObject trigger on the
        // NearObject layer, and a thin TriggerObject trigger 6 long in z.
        for (int i = 1; i <= 9; i++)
        {
            GameObject car = new GameObject("Car" + i, typeof(Car));
            Box(Make("CarBody", car, typeof(CarCollision)), new Vector3(3f, 1f, 1.2f), false);
            Box(Make("NearObject", car, typeof(CarNear)), new Vector3(4f, 1f, 1f), true).layer = LayerMask.NameToLayer("NearObject");
            Box(Make("TriggerObject", car, typeof(CarTrigger)), new Vector3(0.5f, 1f, 6f), true);
            // Blank runs after the children exist, so it also visits them and their car
            // components.
            Blank(car.transform);
            Host.Prefab(car);
        }
        Host.Prefab(Box(new GameObject("Sign1", typeof(Sign)), new Vector3(0.5f, 0.5f, 0.5f), false));
        // All seven pickups share the oil component and a 1.2 trigger cube.
        foreach (string name in new[] { "oilBox", "box1", "box2", "box3", "box4", "box5", "arrow" })
            Host.Prefab(Box(new GameObject(name, typeof(oil)), new Vector3(1.2f, 1.2f, 1.2f), true));
        GameObject rocket = Box(new GameObject("Rocket", typeof(Rocket)), Vector3.one, true);
        rocket.tag = "rocket";
        Blank(rocket.transform);
        Host.Prefab(rocket);
        // Block0 to Block4 match the "Block" + BlockID names that Spawner asks the pool for.
        for (int i = 0; i < 5; i++)
            Host.Prefab(new GameObject("Block" + i, typeof(Block)));
    }

    // Scene 1: the UI with its screens, the player and camera, the world generator and the spawner.
    static void BuildRun()
    {
        GameObject ui = Make("UI", null, typeof(CanvasScaler), typeof(Notification));
        ui.tag = "UI";
        // A portrait reference of 720 by 1280.
        ui.GetComponent<CanvasScaler>().referenceResolution = new Vector2(720f, 1280f);
        Make("Start", ui, typeof(UIStart));
        UIRun run = Make("Run", ui, typeof(UIRun)).GetComponent<UIRun>();
        UIEnd end = Make("End", ui, typeof(UIEnd)).GetComponent<UIEnd>();
        // mask is assigned before Blank runs, and Blank fills only null fields, so this object is
        // kept.
        end.mask = Make("mask", end.gameObject, typeof(Image)).GetComponent<Image>();
        GameObject questDesc = Make("QuestDesc", end.mask.gameObject);
        for (int i = 1; i <= 3; i++)
            Make("QuestPanel" + i, questDesc, typeof(UIQuest)).GetComponent<UIQuest>().questID = i;
        Make("Gift", end.gameObject, typeof(UIGift));
        Make("Pause", ui, typeof(UIPause));
        Make("Awards", ui, typeof(UIAwards));
        UIOrder order = Make("Order", ui, typeof(UIOrder)).GetComponent<UIOrder>();
        Make("Ready", ui, typeof(UIReady));
        Make("Shop", ui, typeof(UIShop));
        UIRole role = Make("Role", ui, typeof(UIRole)).GetComponent<UIRole>();
        UIUnlock unlock = Make("Unlock", ui, typeof(UIUnlock)).GetComponent<UIUnlock>();

        GameObject player = Make("Player", null, typeof(Player), typeof(Rigidbody), typeof(BoxCollider));
        player.tag = "Player";
        player.GetComponent<BoxCollider>().size = new Vector3(2f, 1f, 1f);
        Player p = player.GetComponent<Player>();
        p.minSpeed = 5f;
        p.speed = 5f;
        // The arrays are given lengths here so that Blank fills each element: 8 car models and 5
        // oil bars, named OilBar0 to OilBar4. An array left null stays null.
        p.carModelArray = new Transform[8];
        p.OilBar = new Image[5];
        GameObject camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        // The DeadEnd box sits at local x -15 under the camera and is 1 by 40 by 60, not a
        // trigger.
        Box(Make("DeadEnd", camera), new Vector3(1f, 40f, 60f), false).transform.localPosition = new Vector3(-15f, 0f, 0f);
        GameObject world = Make("WorldGenerator", null, typeof(WorldGenerator));
        world.tag = "WorldGenerator";
        Make("Spawner", null, typeof(Spawner)).tag = "Spawner";

        FillBtn nitro = FillButton("nitro", run, player), rocket = FillButton("rocket", run, player);
        // UIOrder's nitrogen and rocket are the fill buttons' own GameObjBtn, so Fire in Commands
        // checks the same objects the order screen uses.
        order.nitrogen = nitro.GameObjBtn;
        order.rocket = rocket.GameObjBtn;
        order.boxObj = new GameObject[5];
        order.boxText1 = new Text[5];
        order.boxText2 = new Text[5];
        // Blank runs after the explicit assignments above, so the values already set are not
        // replaced.
        foreach (GameObject root in new[] { ui, player, world })
            Blank(root.transform);
        // A quest's tick sits two levels inside its gift view, the grandparent that flyCoin hides;
        // its video button is an image, so the screen shows it.
        foreach (UIQuest quest in questDesc.transform.Cast<Transform>().Select(t => t.GetComponent<UIQuest>()))
        {
            // Blank created these as direct children of the quest. They are moved only after it
            // runs, nesting the tick two levels under QuestBg.
            quest.QuestBtn.transform.SetParent(quest.QuestBg.transform, false);
            quest.QuestOk.transform.SetParent(quest.QuestBtn.transform, false);
            quest.videoBtn.AddComponent<Image>();
        }

        // Blank made these as children of Player. Moving them under Run puts them inside the UI
        // that Commands.Screen prints.
        foreach (Component c in new Component[] { p.RunNum, p.RunNum2, p.RunBar, p.barTit })
            c.transform.SetParent(run.transform);
        foreach (Image bar in p.OilBar)
            bar.transform.SetParent(run.transform);
        Make("unit", run.gameObject, typeof(TextPos)).GetComponent<TextPos>().FollowObj = p.RunNum;
        run.m_bonus.AddComponent<Text>();
        // The bar gets its Button and ButtonClick after the first Blank, so it is blanked again to
        // fill ButtonClick's fields.
        end.bar.gameObject.AddComponent<Button>();
        end.bar.gameObject.AddComponent<ButtonClick>();
        Blank(end.bar.transform);
        role.m_role.AddComponent<Image>();
        Make("unlock", role.m_role, typeof(Image));
        role.m_carUnlock.AddComponent<Image>();
        Make("carLock", role.m_carUnlock, typeof(Image));
        Make("carSelect", role.gameObject);
        // Commands passes this text to OnClickUnlock as the price.
        Make("price", role.gameObject, typeof(Text)).GetComponent<Text>().text = "1000";
        unlock.transBtnNewRole.gameObject.AddComponent<Image>();
        run.texCoin.text = "0";
        order.coinText1.text = "0";
        order.completeCoinNum1.text = "0";
        // Only Start stays active, and every other screen is hidden.
        foreach (Transform screen in ui.transform)
            screen.gameObject.SetActive(screen.name == "Start");
    }

    static FillBtn FillButton(string name, UIRun run, GameObject player)
    {
        FillBtn fill = Make(name, run.gameObject, typeof(FillBtn)).GetComponent<FillBtn>();
        fill.player = player;
        fill.fillTime = 5f;
        Blank(fill.transform);
        return fill;
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // Every object gets a RectTransform, roots and world objects included.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        foreach (Type t in components)
            go.AddComponent(t);
        return go;
    }

    static GameObject Box(GameObject go, Vector3 size, bool trigger)
    {
        // Returns the same object so that calls can be chained.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    // Every object field of the game's components that the scene would set gets a blank object of
    // its type, a child named after the field (a sprite named so); array elements too, once the array
    // has its length.
    static void Blank(Transform t)
    {
        // Only components from Game's assembly are filled, so engine components keep their fields
        // as they are.
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            if (c.GetType().Assembly != typeof(Game).Assembly)
                continue;
            // Only public instance fields are filled, and private and static fields are skipped.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var array = f.GetValue(c) as Array;
                // A null array is not an Array here, so it goes to the else branch. Placeholder
                // returns null for an array type, and the field stays null.
                if (array != null)
                {
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) == null)
                            array.SetValue(Placeholder(c, f.Name + i, f.FieldType.GetElementType()), i);
                }
                else if (f.GetValue(c) == null)
                    f.SetValue(c, Placeholder(c, f.Name, f.FieldType));
            }
        }
        // Placeholders added above are already children, so this recursion blanks their components
        // too.
        foreach (Transform child in t)
            Blank(child);
    }

    static object Placeholder(Component owner, string name, Type type)
    {
        // A sprite gets no object, only the field's name, which Commands.Print then shows.
        if (type == typeof(Sprite))
            return new Sprite { name = name };
        // Any other type, such as a string or a number, gets null, which leaves a null field as it
        // was.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            return null;
        GameObject go = Make(name, owner.gameObject);
        if (type == typeof(GameObject))
            return go;
        // A Transform field takes the new child's own transform. Any other component type is added
        // to the new child and returned.
        return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
    }
}
