/*
 * Builds the placeholder content the level code loads: Register hands Host four level prefabs (1,
 * 2, 3 and 100), two buses and a canvas under Resources-style paths, plus builder methods for the
 * "Level" and "Loading" scenes. Each prefab and scene root is created inactive and wired first, so
 * by Unity's rules no component on it or its children wakes before its references are set. Level
 * prefabs place a park area at ParkSpot with front and back triggers and a tagged spot. BuildLevel
 * builds the camera, traffic, weather, missions, dialog and HUD, then links them all to one
 * CarParkGameRule.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the engine's scene and prefab files would: registers the placeholder prefabs that the
/// level loads from Resources and builds the level and loading scenes. Blank objects only; all the
/// behaviour is the game's own scripts.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// World position of every level's ParkArea; Program drives the bus along z until it reaches
    /// this z of 150.
    /// </summary>
    public static readonly Vector3 ParkSpot = new Vector3(0, 0, 150);

    public static void Register()
    {
        // Registers paths "Level/Level1" to "Level/Level3"; level 100 follows under its own path.
        for (int level = 1; level <= 3; level++)
        {
            Host.Register("Level/Level" + level, Level(level));
        }
        Host.Register("Level/Level100", Level(100));
        Host.Register("Bus/Bus1", Bus("Bus1"));
        Host.Register("Bus/Bus2", Bus("Bus2"));
        GameObject canvas = Prefab("PPAddCanvas");
        // The canvas prefab carries only a PPAdderCanvas; like every prefab here it stays inactive
        // as a template.
        canvas.AddComponent<PPAdderCanvas>();
        Host.Register("PPAddCanvas", canvas);
        // The builders are passed as delegates and are not run here.
        Host.Scene("Level", BuildLevel);
        Host.Scene("Loading", BuildLoading);
    }

    public static GameObject New(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false the new object keeps its zero local pose, so it sits at
        // its parent's origin.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return New(name, parent).AddComponent<T>();
    }

    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        // Inactive, so components on this template and on children added later stay asleep until a
        // copy is activated.
        go.SetActive(false);
        return go;
    }

    static Collider Trigger(string name, Transform parent, Vector3 localPosition)
    {
        // Uses a BoxCollider so the trigger has a volume; it also gets a local offset from its
        // parent.
        Collider collider = Add<BoxCollider>(name, parent);
        collider.isTrigger = true;
        collider.transform.localPosition = localPosition;
        return collider;
    }

    // A park spot under the first mission node, then the success node; mission 2 is a distance
    // and mission 3 a no-hit detector, as the level data's mission texts say.
    static GameObject Level(int level)
    {
        GameObject root = Prefab("Level" + level);
        MissionNode park = Add<MissionNode>("ParkNode", root.transform);
        park.isStartNode = true;
        ParkArea area = Add<ParkArea>("ParkArea", park.transform);
        // Set in world space, so the area lands at ParkSpot whatever the root's position.
        area.transform.position = ParkSpot;
        // Local z of +3 puts Front at world z 153 and Back at 147; Program sends Back its contact
        // first, then Front.
        Trigger("Front", area.transform, new Vector3(0, 0, 3)).gameObject.AddComponent<ParkTriger>();
        Trigger("Back", area.transform, new Vector3(0, 0, -3)).gameObject.AddComponent<ParkTriger>();
        // GetNearestTarget finds this spot when asked for mission points rather than other points.
        New("Spot", area.transform).tag = "MissionPoint";
        // The success node is the park node's only successor.
        park.nextNodes = new MissionNode[] { Add<SuccessNode>("SuccessNode", root.transform) };
        Add<CarDistanceDetect>("Distance", root.transform).distance = 100;
        // Mission 3's detector is bound to id 3; the distance detector just above needs 100.
        Add<CarHitDetect>("NoHit", root.transform).missionId = 3;
        GameObject stop = New("BusStop", root.transform);
        // Tagged "OtherPoint", the tag GetNearestTarget searches when its other flag is set.
        stop.tag = "OtherPoint";
        stop.transform.position = new Vector3(30, 0, 60);
        return root;
    }

    static GameObject Bus(string name)
    {
        GameObject bus = Prefab(name);
        // The bus is tagged "Player" and gets a Rigidbody, a BoxCollider and the controller
        // scripts.
        bus.tag = "Player";
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<BoxCollider>();
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<PartyBus>();
        // The cockpit child is what CarMachineCtrl turns on and off for the first-person view.
        bus.AddComponent<CarMachineCtrl>().cockpit = New("Cockpit", bus.transform);
        // An empty child 6 units behind the bus's origin.
        New("Connect", bus.transform).transform.localPosition = new Vector3(0, 0, -6);
        OverrideLanvozaCamera rear = bus.AddComponent<OverrideLanvozaCamera>();
        rear.cameraName = "CarBack";
        // This rear view is farther and steeper (14 units, 20 degrees) than the scene's "CarBack"
        // preset (10, 15).
        rear.cameraData = View("CarBack", 14, 20);
        return bus;
    }

    static SmoothFollowData View(string name, float distance, float pitch)
    {
        SmoothFollowData data = new SmoothFollowData();
        data.name = name;
        data.distance = distance;
        // The pitch goes in x of angleOffset; yaw and roll offsets stay zero.
        data.angleOffset = new Vector3(pitch, 0, 0);
        return data;
    }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    static GameObject Piece(string tweenName, Transform parent, bool active)
    {
        // The object is named after its tween, so the object's name and the UITween's tweenName
        // match.
        GameObject go = New(tweenName, parent);
        go.AddComponent<UITween>().tweenName = tweenName;
        go.SetActive(active);
        return go;
    }

    static TwoStateButton Button(string buttonName, Transform parent)
    {
        TwoStateButton button = Add<TwoStateButton>(buttonName, parent);
        button.buttonName = buttonName;
        // Each button gets "Normal" and "Select" children, which it keeps as its normal and select
        // fields.
        button.normal = New("Normal", button.transform);
        button.select = New("Select", button.transform);
        return button;
    }

    static GameObject[] Marks(string name, Transform parent)
    {
        // Always exactly three, named with suffixes 1 to 3, such as "Star1"; FreashStars reads
        // indexes 0 to 2.
        GameObject[] marks = { New(name + "1", parent), New(name + "2", parent), New(name + "3", parent) };
        foreach (GameObject mark in marks)
        {
            mark.SetActive(false);
        }
        return marks;
    }

    static void BuildLevel()
    {
        GameObject root = new GameObject("LevelScene");
        // Kept inactive until everything below is wired; the last line activates it.
        root.SetActive(false);
        Transform t = root.transform;

        GameObject camera = New("Main Camera", t);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        // Five presets in this order; the first four names match the camera buttons BuildUi makes,
        // and "CarBack2" has no button.
        follow.followDatas = new[] { View("Top", 30, 60), View("FristCamera", 0, 0), View("Side", 10, 10), View("CarBack", 10, 15), View("CarBack2", 18, 15) };
        camera.AddComponent<CarBackCameraDeal>();

        EasyTrafficSystem traffic = Add<EasyTrafficSystem>("Traffic", t);
        // The single NPC car is a child of Traffic, so ClearCars removes it.
        Add<BoxCollider>("NpcCar", traffic.transform).transform.position = new Vector3(8, 0, 40);

        SceneChanger weather = Add<SceneChanger>("Weather", t);
        weather.weathers = new WeatherData[4];
        for (int i = 0; i < 4; i++)
        {
            // Light steps down from 1 by 0.2 per entry (1, 0.8, 0.6, 0.4); only the fourth entry
            // has rain.
            weather.weathers[i] = new WeatherData { lightValue = 1 - i * 0.2f, lightColor = Color.white, rain = i == 3 };
        }
        weather.rain = New("Rain", weather.transform);
        weather.sun = Add<Light>("Sun", weather.transform);
        weather.skyBox = new Material();
        weather.water = new Material();

        InGameMission mission = Add<InGameMission>("Mission", t);
        mission.starIcons = Marks("Star", mission.transform);
        MissionArrow arrow = Add<MissionArrow>("Arrow", t);
        arrow.gameObject.AddComponent<MeshRenderer>();

        InfoWindowsCtrl dialog = Add<InfoWindowsCtrl>("Dialog", t);
        dialog.window = New("Window", dialog.transform);
        dialog.info = Label("Question", dialog.window.transform);
        dialog.noButton = New("No", dialog.window.transform);
        // Hidden until InfoWindowsCtrl.AddInfo shows it.
        dialog.window.SetActive(false);

        // An "OutSide" trigger at the scene root's origin.
        Trigger("OutSide", t, Vector3.zero).gameObject.AddComponent<OutSideTriger>();

        CarParkGameRule rule = Add<CarParkGameRule>("GameRule", t);
        rule.followCamera = follow;
        rule.trafficSystem = traffic;
        rule.sceneChanger = weather;
        rule.ingameMission = mission;
        rule.arrow = arrow;
        rule.MusicList = new[] { "Morning", "Highway", "Evening" };
        rule.nowMuiscIndex = -1;
        rule.freeModeTip = New("FreeModeTip", t);
        rule.freeModeTip.SetActive(false);
        rule.oilButton = New("OilButton", t);
        rule.oilButton.SetActive(false);
        rule.treeStars = New("Stars", t);
        // BuildUi takes the rule so the UI's gameRule points back at it.
        rule.uiCtrl = BuildUi(t, rule);
        rule.taskpanel = BuildTaskPanel(t);
        // Activation wakes all components at once with their references already filled in.
        root.SetActive(true);
    }

    static CarParkUICtrl BuildUi(Transform t, CarParkGameRule rule)
    {
        CarParkUICtrl ui = Add<CarParkUICtrl>("Canvas", t);
        Transform c = ui.transform;
        ui.gameRule = rule;
        ui.gameTimeText = Label("Clock", c);
        ui.infoText = Label("Info", c);
        // "Info" gets its tween directly, with tween name "ShowInfo" unlike its object name, so it
        // is not made by Piece.
        ui.infoText.gameObject.AddComponent<UITween>().tweenName = "ShowInfo";
        ui.missionInfoUI = Piece("MissionInfo", c, true).AddComponent<MissionInfoUI>();
        ui.missionInfoUI.info = Label("Text", ui.missionInfoUI.transform);
        // Pause, fail and win start hidden; the mission info panel starts shown.
        ui.pause = Piece("Pause", c, false);
        ui.fail = Piece("Fail", c, false);
        ui.failInfoText = Label("Reason", ui.fail.transform);
        ui.win = Piece("win", c, false);
        Transform w = ui.win.transform;
        ui.Bonue1 = Label("Bonus1", w);
        ui.Bonus2 = Label("Bonus2", w);
        ui.Bonus3 = Label("Bonus3", w);
        ui.totalBonus = Label("Total", w);
        ui.yes1 = Button("Yes1", w);
        ui.yes2 = Button("Yes2", w);
        ui.yes3 = Button("Yes3", w);
        // These pieces start active but sit under the inactive win panel; Program waits for the
        // scale of "winOverButton" to reach 1.
        foreach (string piece in new[] { "Star1", "Star2", "Star3", "winOver", "winOverButton" })
        {
            Piece(piece, w, true);
        }
        Piece("ArrowInCab", c, true);
        ui.blackmask = New("BlackMask", c);
        // One button per view preset name except "CarBack2".
        ui.cameraButtons = new[] { Button("Top", c), Button("FristCamera", c), Button("Side", c), Button("CarBack", c) };
        return ui;
    }

    static TaskPlanel BuildTaskPanel(Transform t)
    {
        TaskPlanel task = Piece("taskPanel", t, true).AddComponent<TaskPlanel>();
        // Three mission texts, each with its own done and failed marks.
        task.missionTexts = new[] { Label("Task1", task.transform), Label("Task2", task.transform), Label("Task3", task.transform) };
        task.doneMarks = Marks("Done", task.transform);
        task.failMarks = Marks("Failed", task.transform);
        return task;
    }

    static void BuildLoading()
    {
        GameObject root = new GameObject("LoadingScene");
        root.SetActive(false);
        // The Image on the same root is handed to Loading before the root is activated.
        root.AddComponent<Loading>().image = root.AddComponent<Image>();
        root.SetActive(true);
    }
}
