/*
 * Exercises the crane truck, its cargo disc and the small cargo helpers against the stub engine's
 * frame loop. Each test starts from Scene.Fresh, directly or through Open, builds objects with the
 * Scene helpers and advances simulated time with Scene.Run or Host.Frame. It then checks what the
 * game scripts leave behind. Input is given by setting a named axis, running frames and setting it
 * back to zero, so joints move only while an axis is held. Trigger contacts come from Scene.Enter
 * rather than from physics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CraneTests
{
    /// <summary>
    /// The tolerance is a thousandth of a unit of distance. That absorbs float drift from the
    /// rotation maths but still catches a real offset.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-3f;

    /// <summary>
    /// Uses the first ParkTriger in hierarchy order: the area's own object first, then its children
    /// depth-first. Inactive objects are skipped, and the indexing throws if the area has none.
    /// </summary>
    static void Enter(ParkArea area, Component other) => Scene.Enter(area.GetComponentsInChildren<ParkTriger>()[0], other);

    /// <summary>
    /// Three seconds is enough for opening to finish, as OpenDetachesCraneInStepsCloseRestoresIt
    /// shows, so callers start with the crane fully open.
    /// </summary>
    static CraneControl Open()
    {
        Scene.Fresh();
        var crane = Scene.Truck();
        crane.ChangeControl(true, null);
        Scene.Run(3);
        return crane;
    }

    /// <summary>
    /// The extra half second after release lets the next assertion see the state after the axis is
    /// back at zero, not the last held frame.
    /// </summary>
    static void Hold(string axis, int dir, float seconds = 1)
    {
        Scene.Axis(axis, dir);
        Scene.Run(seconds);
        Scene.Axis(axis, 0);
        Scene.Run(0.5f);
    }

    [Fact]
    public void OpenDetachesCraneInStepsCloseRestoresIt()
    {
        Scene.Fresh();
        var crane = Scene.Truck();
        var car = crane.GetComponent<RCCCarControllerV2>();
        var root = crane.craneRootItem;
        int calls = 0;
        // The first request acts at once: the car loses control and the crane root is unparented
        // and frozen. The opening motion itself then runs over later frames.
        crane.ChangeControl(true, () => calls++);
        Assert.False(car.canControl);
        Assert.Null(root.parent);
        Assert.Equal(RigidbodyConstraints.FreezeAll, root.GetComponent<Rigidbody>().constraints);
        // This repeats the request while opening is under way. calls is expected to be 1 rather
        // than 2 once open, so the repeat must not produce a second callback run.
        crane.ChangeControl(true, () => calls++);
        Scene.Run(1);
        // After 1 s the arm joint is at 20 and the cord is still at 0. Opening runs in stages, and
        // the cord reaches 2 only by the 3 s mark.
        Assert.Equal(20, crane.hander.GetCurrentValue(), 0.01);
        Assert.Equal(0, crane.discCrodItem.GetCurrentValue());
        Assert.Equal(0, calls);
        Scene.Run(2);
        Assert.True(crane.inOpenState && calls == 1);
        Assert.Equal(2, crane.discCrodItem.GetCurrentValue());
        Assert.True(crane.disc.discShadow.gameObject.activeInHierarchy);

        // The truck is moved before closing to check that the root is reattached relative to the
        // truck. The expected (10,2,0) puts the root 2 above the moved truck origin, at once and
        // without running frames.
        crane.transform.position = new Vector3(10, 0, 0);
        crane.ChangeControl(false, () => calls++);
        Assert.True(Near(new Vector3(10, 2, 0), root.position));
        Assert.False(crane.disc.discShadowRoot.gameObject.activeSelf);
        Scene.Run(3);
        // After 3 s of closing, the callback has run, driving control is back and the crane root's
        // Rigidbody has been removed.
        Assert.True(calls == 2 && car.canControl && root.GetComponent<Rigidbody>() == null);
        // Closing an already closed crane runs the callback immediately: calls rises from 2 to 3
        // without any frames in between.
        crane.ChangeControl(false, () => calls++);
        Assert.Equal(3, calls);
        // Opening and closing only the handers must leave driving control with the car.
        crane.OpenHanders();
        Scene.Run(3);
        crane.CloseHanders();
        Scene.Run(3);
        Assert.True(car.canControl);
    }

    [Fact]
    public void AxesDriveJointsAndCordBothWays()
    {
        var crane = Open();
        var cord = crane.discCrodItem;
        Hold(crane.bodyRotationAxisName, 1);
        Hold(crane.armRotationAxisName, 1);
        Hold(crane.armStretchAxisName, 1);
        Assert.True(crane.body.GetCurrentValue() > 10);
        Assert.True(crane.hander.GetCurrentValue() > 35);
        Assert.True(crane.stretchHander.GetCurrentValue() > 0.3f);
        // Half a second of +1 shortens the cord. The following 0.5 s with the axis at zero must
        // leave the length exactly unchanged.
        Hold(crane.craneCordAxisName, 1, 0.5f);
        float length = cord.GetCurrentValue();
        Scene.Run(0.5f);
        Assert.Equal(length, cord.GetCurrentValue());
        // A full second of -1 lengthens the cord by more than 1 unit over the value measured just
        // before.
        Hold(crane.craneCordAxisName, -1);
        Assert.True(cord.GetCurrentValue() > length + 1);
        // While the cord changes length, the disc lags the cord end. Three idle seconds bring the
        // two back within 1e-3.
        Assert.False(Near(cord.transform.position, crane.disc.transform.position));
        Scene.Run(3);
        Assert.True(Near(cord.transform.position, crane.disc.transform.position));
        // Held past its minimum, the cord is sent back to it whenever it dips below.
        Scene.Axis(crane.craneCordAxisName, 1);
        Scene.Run(4);
        float dipped = cord.GetCurrentValue();
        // One more frame is run because the cord may sit just below its minimum on either frame.
        // The larger of the two readings must be exactly 1, the x of discCrodLimit for an unloaded
        // crane, checked in the next test.
        Host.Frame(Scene.Step);
        Assert.Equal(1, Mathf.Max(dipped, cord.GetCurrentValue()));
        Scene.Axis(crane.craneCordAxisName, 0);
        // A wall on the right side of the disc's first trigger combo blocks positive body
        // rotation. A full second of +1 therefore leaves the angle exactly as it was; see the
        // right-side Clamps result below.
        Scene.Enter(crane.disc.triggerCombos[0].right, Scene.Add<BoxCollider>("Wall"));
        float angle = crane.body.GetCurrentValue();
        Hold(crane.bodyRotationAxisName, 1);
        Assert.Equal(angle, crane.body.GetCurrentValue());
    }

    [Fact]
    public void LoadedCargoLimitsCordTurnsAndFallsOnClose()
    {
        var crane = Open();
        var disc = crane.disc;
        // tip is the arm connection height less 0.01. With no cargo the cord limits are (1, tip).
        float tip = crane.discArmConnectTarget.position.y - 0.01f;
        Assert.Equal(new Vector2(1, tip), crane.discCrodLimit);
        var cargo = Scene.Cargo(Vector3.zero);
        // The cargo asks for an offset of one unit down. After loading it must sit at (0,-1,0)
        // under cargoConnectRoot, with its Rigidbody removed while carried.
        cargo.positionOffset = Vector3.down;
        cargo.transform.eulerAngles = new Vector3(0, 10, 0);
        Enter(disc.parkArea_Load, cargo);
        // A tenth of a second is enough for the load to complete and for the load area to hand
        // over to the unload area.
        Scene.Run(0.1f);
        Assert.Same(disc.cargoConnectRoot, cargo.transform.parent);
        Assert.True(Near(Vector3.down, cargo.transform.localPosition));
        Assert.Null(cargo.GetComponent<Rigidbody>());
        Assert.True(disc.parkArea_UnLoad.enabled && !disc.parkArea_Load.enabled);
        Assert.Equal(3, disc.discShadowCargo.orthographicSize);
        // Loading moves both limits: y drops to 1.5 below tip, and x becomes tan 30° × 4, about
        // 2.309.
        Assert.Equal(tip - 1.5f, crane.discCrodLimit.y, 0.001);
        Assert.Equal(Mathf.Tan(30 * Mathf.Deg2Rad) * 4, crane.discCrodLimit.x, 0.001);

        // 350 from 10: 20 degrees back through 0, not 340 forward.
        var adjust = Scene.Add<BoxCollider>("AdjustArea");
        adjust.isTrigger = true;
        adjust.transform.eulerAngles = new Vector3(0, 350, 0);
        Scene.Enter(disc.parkCenterTrigger, adjust);
        Scene.Run(4);
        // DeltaAngle compares across the 0/360 wrap, so a yaw read back as 350 or as -10 passes
        // alike.
        Assert.Equal(0, Mathf.DeltaAngle(disc.cargoRotationAdjustRoot.eulerAngles.y, 350), 0.5);

        // Closing while loaded drops the cargo: it is unparented, the disc forgets it, and it gets
        // a non-kinematic Rigidbody back.
        crane.ChangeControl(false, null);
        Assert.Null(disc.currentCargo);
        Assert.Null(cargo.transform.parent);
        Assert.False(cargo.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void UnloadFillsAreaCompletesNodeAndAreaResets()
    {
        var disc = Open().disc;
        var cargo = Scene.Cargo(Vector3.zero, "Box");
        Enter(disc.parkArea_Load, cargo);
        // The area is linked to this start node. After unloading, the node is expected to be
        // inactive.
        var node = Scene.Add<MissionNode>("Node");
        node.isStartNode = true;
        var area = Scene.Area(Vector3.zero, node.transform);
        Scene.Run(0.1f);
        // With a cargo made with "Box" on the disc, the disc shows its box shadow.
        Assert.True(disc.BoxShadow.gameObject.activeSelf);
        // Entering the unload area hands the cargo over. The area stores it, hides its view and
        // the disc is left empty.
        Enter(disc.parkArea_UnLoad, area);
        Scene.Run(0.1f);
        Assert.Null(disc.currentCargo);
        Assert.Same(cargo, area.currentCargoBox);
        Assert.False(area.view.activeSelf);
        Assert.False(node.isActive);
        // Reset empties the area and shows its view again.
        area.Reset();
        Assert.True(area.isEmpty && area.view.activeSelf);
    }

    // One side hit: body, then stretch, clamps of (1,1) and (-1,-1); "!" if reported
    static string Clamps(CraneLimitTriggerCombos c, CraneLimitTrigger side)
    {
        // Clears earlier contacts so each call reflects only the side passed in. Scene.Add makes a
        // fresh wall every time.
        c.ClearTriggerColliderList();
        Scene.Enter(side, Scene.Add<BoxCollider>("Wall"));
        return string.Join(" ", new[] { 1, -1, 1, -1 }.Select((s, i) =>
        {
            var v = new Vector2(s, s);
            bool hit = i < 2 ? c.ClampBodyRotationInput(ref v) : c.ClampStretchInput(ref v);
            return $"{v.x},{v.y}" + (hit ? "!" : "");
        }));
    }

    [Fact]
    public void LimitTriggersCountAndCombosClampInput()
    {
        Scene.Fresh();
        var c = Scene.Limits("Limits", null);
        var wall = Scene.Add<BoxCollider>("Wall");
        var water = Scene.Add<BoxCollider>("Water");
        water.isTrigger = true;
        // The wall is entered twice, along with a trigger volume and a collider parented under the
        // combo. Together these give a count of 2.
        foreach (var other in new[] { wall, wall, water, Scene.Add<BoxCollider>("Own", c.transform) }) Scene.Enter(c.right, other);
        Assert.Equal(2, c.right.hitCount);
        // Making the wall a trigger changes the count to 1 without any new contact. The count is
        // therefore worked out from the colliders' current isTrigger when it is read.
        wall.isTrigger = true;
        Assert.Equal(1, c.right.hitCount);
        c.limitSize = new Vector3(2, 3, 4);
        // Inverting swaps the names of opposite triggers: the forward trigger is now named
        // Backward and the left one Right.
        c.SetInverDiretion(true);
        Assert.Equal("BackwardRight", c.forward.name + c.left.name);
        c.SetTriggerCombosSize();
        Assert.Equal(2.1f, c.backward.transform.localPosition.z, 0.001);
        c.limitSize = Vector3.zero;
        // GetTriggerCombosSize reads the size back from the placed triggers, so a zeroed limitSize
        // returns to (2,3,4).
        c.GetTriggerCombosSize();
        Assert.True(Near(new Vector3(2, 3, 4), c.limitSize));
        c.SetInverDiretion(false);

        // Each side clears only certain components of certain signs. Forward zeroes body y only
        // for -1 and stretch x only for +1. Right touches body x only for +1. Up clears body y for
        // +1, stretch x for +1 and stretch y for -1.
        Assert.Equal("1,1 -1,0! 0,1! -1,-1", Clamps(c, c.forward));
        Assert.Equal("1,0! -1,-1 1,1 0,-1!", Clamps(c, c.backward));
        Assert.Equal("0,1! -1,-1 1,1 -1,-1", Clamps(c, c.right));
        Assert.Equal("1,0! -1,-1 0,1! -1,0!", Clamps(c, c.up));
    }

    [Fact]
    public void OperatorLeversAndFigure()
    {
        Scene.Fresh();
        var crane = Scene.Truck();
        var op = Scene.Add<CraneOperator>("Operator", crane.transform);
        var figure = op.craneOperatorAnimator = Scene.Add<AnimatorIKControl>("Figure");
        var lever = op.rotationHandler = Scene.New("Lever").transform;
        // A rotation input of 0.5 with a handler angle of 20 gives a lever pitch of 0.5 × 20 = 10
        // degrees.
        op.handlerAngle = 20;
        crane.craneRotationInput = new Vector2(0.5f, 0);
        Scene.Run(0.1f);
        // The figure starts hidden and is shown once control is handed back with
        // ChangeControl(false).
        Assert.False(figure.gameObject.activeSelf);
        Assert.Equal(10, lever.localRotation.eulerAngles.x, 0.01);
        crane.ChangeControl(false, null);
        Scene.Run(0.1f);
        Assert.True(figure.gameObject.activeSelf);
    }

    [Fact]
    public void ConnectCargoToDiscSnapsOnLoadAndUnload()
    {
        Scene.Fresh();
        var disc = Scene.Truck().disc;
        var goods = Scene.Add<ConnectCargoToDisc>("Goods");
        var t = goods.transform;
        // ParkOK with the disc object parents the goods under cargoConnectRoot at zero local
        // offset.
        goods.SendMessage("ParkOK", disc.gameObject);
        Assert.Same(disc.cargoConnectRoot, t.parent);
        Assert.True(Near(Vector3.zero, t.localPosition));
        goods.isUnload = true;
        t.localPosition = Vector3.one;
        t.localRotation = Quaternion.Euler(0, 30, 0);
        // With isUnload set, a second ParkOK zeroes the local offset and rotation and keeps the
        // parent set earlier.
        goods.SendMessage("ParkOK", disc.gameObject);
        Assert.True(Near(Vector3.zero, t.localPosition) && Near(Vector3.zero, t.localRotation.eulerAngles));
    }

    [Fact]
    public void AreaSpawnsGoodsAndPreAdjusts()
    {
        Scene.Fresh();
        var goods = Scene.Add<CargoBox>("Goods");
        var area = Scene.Area(Vector3.one);
        var container = area.container.transform;
        // autoAdd spawns a copy of goodsPrefab at the container's position and hides the
        // container. usePreAdjust then moves the container onto adjustTrigger.
        area.autoAdd = area.usePreAdjust = true;
        area.goodsPrefab = goods.gameObject;
        container.localPosition = new Vector3(1, 0, 2);
        container.eulerAngles = new Vector3(0, 40, 0);
        Scene.Run(0.1f);
        Assert.False(container.gameObject.activeSelf);
        // b != goods excludes the prefab object itself, which FindObjectsOfType also returns.
        Assert.Contains(Object.FindObjectsOfType<CargoBox>(), b => b != goods && Near(b.transform.position, container.position));
        // The container is still away from adjustTrigger at 1.6 s and has reached it by 2.1 s.
        // adjustTrigger then carries the container's yaw of 40.
        Scene.Run(1.5f);
        Assert.False(Near(container.position, area.adjustTrigger.position));
        Scene.Run(0.5f);
        Assert.True(Near(container.position, area.adjustTrigger.position));
        Assert.Equal(40, area.adjustTrigger.eulerAngles.y, 0.01);
    }

    [Fact]
    public void RandomSkinPicksFromItsArrays()
    {
        Scene.Fresh();
        var skin = Scene.Add<MeshFilter>("Cargo").gameObject.AddComponent<CargoRandomSkin>();
        skin.gameObject.AddComponent<MeshRenderer>();
        skin.Reset();
        skin.cargoMeshFilters = new[] { 0, 1, 2 }.Select(i => Scene.Add<MeshFilter>("M")).ToArray();
        foreach (var f in skin.cargoMeshFilters) f.sharedMesh = new Mesh();
        skin.GetCargoMesh();
        skin.cargoMaterials = new[] { new Material(), new Material() };
        // The first frames make the initial pick. After that the target filter and renderer must
        // hold the mesh and material at the chosen indices.
        Scene.Run(0.05f);
        Assert.Same(skin.cargoMeshFilters[skin.meshIndex].sharedMesh, skin.targetCargoMeshFilter.sharedMesh);
        Assert.Same(skin.cargoMaterials[skin.materialIndex], skin.targetCargoRenderer.sharedMaterial);
        // Thirty draws must reach all three meshes. If the pick were uniform, missing one would
        // happen about 3 × (2/3)^30 ≈ 1.6e-5 of the time.
        Assert.Equal(3, Enumerable.Range(0, 30).Select(_ => { skin.RandomCargoSkin(); return skin.meshIndex; }).Distinct().Count());
    }

    [Fact]
    public void MeshRendererInitInAwakeOrStart()
    {
        Scene.Fresh();
        // The object starts inactive, so neither init component runs until SetActive(true).
        var go = Scene.Inactive("Mesh");
        var renderer = go.AddComponent<MeshRenderer>();
        var early = go.AddComponent<MeshRendererInit>();
        var late = go.AddComponent<MeshRendererInit>();
        early.targetRenderer = late.targetRenderer = renderer;
        late.initInAwake = false;
        late.targetFlag = true;
        // On activation the early component, left at its defaults, turns the renderer off. The
        // late one, set to act after Awake with flag true, turns it back on within the first
        // frame.
        go.SetActive(true);
        Assert.False(renderer.enabled);
        Scene.Run(0.05f);
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void DancerWalksPointsAndHidesAtLast()
    {
        Scene.Fresh();
        Transform At(float x, float z)
        {
            var t = Scene.New("P").transform;
            t.position = new Vector3(x, 0, z);
            return t;
        }
        var points = new[] { At(0, 2), At(0, 4), At(0, 6) };
        // The dancers start at (-3,0,-1) and (1,0,5.5), against points at z = 2, 4 and 6 on x = 0.
        var dancers = new[] { At(-3, -1), At(1, 5.5f) }.Select(t => t.gameObject.AddComponent<Animator>().gameObject.AddComponent<DancePeople>()).ToArray();
        Scene.Run(0.1f);
        // WalkToTarget puts the first dancer on points[0] at once and starts the second at index
        // 1.
        foreach (var dancer in dancers) dancer.WalkToTarget(points);
        Assert.True(Near(points[0].position, dancers[0].transform.position));
        Assert.Equal(1, dancers[1].nowPoint);
        // Six seconds is enough for both to reach the last point, where each hides its own object.
        Scene.Run(6);
        Assert.DoesNotContain(dancers, d => d.gameObject.activeSelf);
    }
}
