/*
 * Resets shared engine state, loads the level scene, and advances the game in fixed frames of Step
 * seconds. Contacts and button presses are delivered through SendMessage or direct listener calls
 * rather than through physics or input. Builders create objects inactive, set their fields, and
 * only then activate them, so components wake up already configured. Cargo and container areas
 * carry the tags that the truck's load and unload park areas target. Tests share Main's static
 * instance, MasterAudio, PlayerPrefs and Time.timeScale through these helpers, which is why the
 * assembly turns off parallel test runs.
 */
using System.Reflection;
using DarkTonic.MasterAudio;
using JointItems;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one scene helper: a fresh engine with the example's prefabs and scenes, frames, contacts, and
/// a crane truck built as its prefab would be.
/// </summary>
public static class Scene
{
    /// <summary>
    /// 0.05 s per frame, i.e. 20 frames per simulated second.
    /// </summary>
    public const float Step = 0.05f;

    public static void Fresh()
    {
        Host.Reset();
        // Sets Main's private static instance field to null through reflection; the null target is
        // how SetValue addresses a static field.
        typeof(Main).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        MasterAudio.PlayedSounds.Clear();
        MasterAudio.StopPlaylist();
        LevelScene.Register();
    }

    /// <summary>Loads the level scene for the given level and runs its first frames.</summary>
    public static CarParkGameRule Level(int level = 1, bool freeMode = false)
    {
        Fresh();
        // FreeMode and nowlevel are set before LoadLevel, so they are in place when the level's
        // objects start.
        PlayerPrefs.SetInt("FreeMode", freeMode ? 1 : 0);
        Main.Sington().GetUserData().nowlevel = level;
        Application.LoadLevel("Level");
        // 0.2 s is four frames, which the scene runs through before the rule is returned.
        Run(0.2f);
        return CarParkGameRule.single;
    }

    public static void Run(float seconds)
    {
        // Frames are always exactly Step long, so a duration rounds up to whole frames: Run(0.35f)
        // runs 7 frames, Run(0.33f) also runs 7 (0.35 s), and Run(0) runs none. The 0.001 margin
        // stops float drift in t from adding an extra frame when seconds is a multiple of Step.
        for (float t = 0; t < seconds - 0.001f; t += Step)
        {
            Host.Frame(Step);
        }
    }

    public static void Enter(Component trigger, Component other)
    {
        // The message reaches every script on the trigger's object, carrying the other object's
        // Collider; that is null if the other object has none.
        trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    public static void Exit(Component trigger, Component other)
    {
        trigger.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }

    public static void Hit(Component car, Component other)
    {
        car.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<Collider>()));
    }

    public static void Pointer(Component button, bool down)
    {
        var listener = button.GetComponent<EventTriggerListener>();
        if (down) listener.OnPointerDown(new PointerEventData()); else listener.OnPointerUp(new PointerEventData());
    }

    public static GameObject New(string name, Transform parent = null) => LevelScene.New(name, parent);
    public static T Add<T>(string name, Transform parent = null) where T : Component => LevelScene.Add<T>(name, parent);

    /// <summary>
    /// Components added while the object is inactive get no Awake or OnEnable until
    /// SetActive(true), which leaves callers time to fill their fields.
    /// </summary>
    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static T Trigger<T>(string name, Transform parent, string tag = "Untagged") where T : Component
    {
        var collider = Add<BoxCollider>(name, parent);
        collider.isTrigger = true;
        collider.tag = tag;
        // T goes on the same object as the trigger collider, so it receives that collider's
        // trigger messages.
        return collider.gameObject.AddComponent<T>();
    }

    public static CraneLimitTriggerCombos Limits(string name, Transform parent)
    {
        var combos = Add<CraneLimitTriggerCombos>(name, parent);
        foreach (var side in new[] { "Forward", "Backward", "Left", "Right", "Up", "Down" }) Trigger<CraneLimitTrigger>(side, combos.transform);
        // Called after all six child triggers exist, so the combos can find them.
        combos.SearchChildLimitTrigger();
        return combos;
    }

    public static CargoBox Cargo(Vector3 position, string name = "Pipe")
    {
        // Tagged Cargo, the tag the truck's LoadArea targets. Its own limits object gets no child
        // triggers, unlike the one built by Limits.
        var cargo = Add<BoxCollider>(name).gameObject.AddComponent<CargoBox>();
        cargo.tag = "Cargo";
        cargo.gameObject.AddComponent<Rigidbody>();
        cargo.cargoSize = new Vector3(2, 1.5f, 6);
        cargo.triggerCombos = Add<CraneLimitTriggerCombos>("Limits", cargo.transform);
        cargo.transform.position = position;
        return cargo;
    }

    public static ContainerArea Area(Vector3 position, Transform parent = null)
    {
        var root = Inactive("Area");
        // SetParent with worldPositionStays false keeps the local defaults. The world position is
        // set afterwards, just before activation.
        root.transform.SetParent(parent, false);
        root.tag = "ContainerArea";
        root.AddComponent<BoxCollider>().isTrigger = true;
        var area = root.AddComponent<ContainerArea>();
        area.container = New("Container", root.transform);
        area.view = New("View", root.transform);
        area.adjustTrigger = New("AdjustArea", root.transform).transform;
        area.autoAdd = false;
        area.isCraneMode = true;
        root.transform.position = position;
        root.SetActive(true);
        return area;
    }

    static T Joint<T>(string name, Transform parent, Vector3 axis, float speed) where T : JointItem
    {
        var item = Add<T>(name, parent);
        item.actionSpeed = speed;
        // The ±3600 limit gives each joint a wide range. Axis is written to whichever of the three
        // joint types the item is, and left alone for any other JointItem.
        item.limit = new Vector2(-3600, 3600);
        if (item is RotateLocalItem r) r.axis = axis;
        if (item is MoveLocalItem m) m.axis = axis;
        if (item is LineItem l) l.axis = axis;
        return item;
    }

    static JointItemSequenceAction Sequence(string name, Transform parent, params JointItemAction[] steps)
    {
        var sequence = Add<JointItemSequenceAction>(name, parent);
        sequence.steps = steps;
        return sequence;
    }

    /// <summary>A truck with its crane, disc, sensors and the four crane axis buttons.</summary>
    public static CraneControl Truck()
    {
        // Crane sits 2 m above the truck, and Body turns about up. Arm sits 2 m above Body and
        // turns about left. Stretch extends along forward with Tip 6 m out, and Cord moves down
        // from a root on the truck. The disc and the crane reference each other, and LoadArea and
        // UnloadArea each get one sensor trigger as a child.
        var truck = Inactive("Truck");
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<RCCCarControllerV2>();
        var crane = truck.AddComponent<CraneControl>();
        crane.craneRotationItemSpeed = new Vector2(30, 20);
        crane.handerStretchItemSpeed = new Vector2(1, 2);
        crane.craneRootItem = New("Crane", truck.transform).transform;
        crane.craneRootItem.localPosition = new Vector3(0, 2, 0);
        crane.body = Joint<RotateLocalItem>("Body", crane.craneRootItem, Vector3.up, 30);
        crane.hander = Joint<RotateLocalItem>("Arm", crane.body.transform, Vector3.left, 20);
        crane.hander.transform.localPosition = new Vector3(0, 2, 0);
        crane.stretchHander = Joint<LineItem>("Stretch", crane.hander.transform, Vector3.forward, 1);
        crane.discArmConnectTarget = New("Tip", crane.stretchHander.transform).transform;
        crane.discArmConnectTarget.localPosition = new Vector3(0, 0, 6);
        crane.discArmConnectRoot = New("CordRoot", truck.transform).transform;
        crane.discCrodItem = Joint<MoveLocalItem>("Cord", crane.discArmConnectRoot, Vector3.down, 2);
        crane.moveSound = Add<AudioSource>("Sound", truck.transform);

        var disc = Add<DiscControl>("Disc", truck.transform);
        crane.disc = disc;
        disc.crane = crane;
        disc.cargoRotationAdjustRoot = New("Adjust", disc.transform).transform;
        disc.cargoConnectRoot = New("Connect", disc.cargoRotationAdjustRoot).transform;
        disc.discShadowRoot = New("Shadows", disc.transform).transform;
        disc.discShadow = Add<Projector>("DiscShadow", disc.discShadowRoot);
        disc.discShadowCargo = Add<Projector>("CargoShadow", disc.discShadowRoot);
        disc.BoxShadow = Add<Projector>("BoxShadow", disc.discShadowRoot);
        disc.triggerCombos = new[] { Limits("Limits", disc.transform) };
        disc.parkCenterTrigger = Trigger<ParkAreaCenterTrigger>("Center", disc.transform);
        disc.parkArea_Load = Add<ParkArea>("LoadArea", disc.transform);
        disc.parkArea_Load.targetTag = "Cargo";
        disc.parkArea_Load.message = "ParkOK_Load";
        Trigger<ParkTriger>("LoadSensor", disc.parkArea_Load.transform);
        disc.parkArea_UnLoad = Add<ParkArea>("UnloadArea", disc.transform);
        disc.parkArea_UnLoad.targetTag = "ContainerArea";
        disc.parkArea_UnLoad.message = "ParkOK_UnLoad";
        Trigger<ParkTriger>("UnloadSensor", disc.parkArea_UnLoad.transform);

        // Opening raises the arm to 30, then lowers the cord to 2. Closing drives the same joints
        // in reverse order, cord first.
        crane.openCraneSequenceAction = Sequence("Open", truck.transform,
            new JointItemAction { item = crane.hander, value = 30 }, new JointItemAction { item = crane.discCrodItem, value = 2 });
        crane.closeCraneSequenceAction = Sequence("Close", truck.transform,
            new JointItemAction { item = crane.discCrodItem, value = 0 }, new JointItemAction { item = crane.hander, value = 0 });

        foreach (var axis in new[] { crane.bodyRotationAxisName, crane.armRotationAxisName, crane.armStretchAxisName, crane.craneCordAxisName })
        {
            // Each handle object is named after its axis and gets an Add and a Sub button, which
            // Axis presses through Pointer.
            var handle = Add<MobileButtonDirHandle>(axis, truck.transform);
            handle.axisName = axis;
            handle.addButton = Add<UnityEngine.UI.Button>("Add", handle.transform);
            handle.subButton = Add<UnityEngine.UI.Button>("Sub", handle.transform);
        }
        truck.SetActive(true);
        // One frame runs after activation, before the truck is returned.
        Host.Frame(Step);
        return crane;
    }

    /// <summary>Holds a crane axis button down (+1 or -1) or releases both (0).</summary>
    public static void Axis(string axisName, int direction)
    {
        // FindObjectsOfType returns only active handles. Both buttons get an event on every call:
        // 1 presses Add and releases Sub, -1 does the opposite, and 0 releases both.
        foreach (var handle in Object.FindObjectsOfType<MobileButtonDirHandle>())
        {
            if (handle.axisName != axisName) continue;
            Pointer(handle.addButton, direction > 0);
            Pointer(handle.subButton, direction < 0);
        }
    }
}
