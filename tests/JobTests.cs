using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Valve.VR;
using Valve.VR.InteractionSystem;
using Xunit;
using static Valve.VR.SteamVR_Input_Sources;

// One test for each thing the scripts do, run through the stand-in host, then the rules they rest on.
public class JobTests
{
    /// <summary>
    /// Counts listener runs for the current test; the new instance xUnit makes per test starts it
    /// at zero.
    /// </summary>
    int ran;

    /// <summary>
    /// Engine.scene is static and shared by all tests, so each test starts by destroying whatever
    /// earlier ones left, apart from objects kept by DontDestroyOnLoad.
    /// </summary>
    public JobTests() => Engine.LoadScene();

    /// <summary>
    /// The body is named and tagged alike, so a test can choose what a script filters on, for
    /// example Player against Fruit.
    /// </summary>
    static Collider Body(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider>();

    static T Script<T>(bool enabled = true) where T : Behaviour, new()
    {
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        script.enabled = enabled;
        return script;
    }

    /// <summary>
    /// Trigger messages carry the body's Collider and collision messages a Collision around its
    /// object, matching the argument each kind of handler takes.
    /// </summary>
    static void Send(Component to, string message, string tag = "Player") =>
        to.gameObject.SendMessage(message, message.StartsWith("OnTrigger") ? Body(tag) : new Collision(Body(tag).gameObject));

    /// <summary>
    /// Four frames make one second, so Frames(50) is 12.5 s of game time.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame(0.25f);
    }

    static GameObject[] Clones(string name) => Engine.scene.Where(g => g.name == name + "(Clone)").ToArray();

    /// <summary>
    /// The press is stamped for frame Time.frame + 1, so it reads as held at once and as down on
    /// the first frame run afterwards.
    /// </summary>
    static SteamVR_Action_Boolean Held(SteamVR_Input_Sources source)
    {
        var action = new SteamVR_Action_Boolean();
        action.SetState(source, true);
        return action;
    }

    UnityEvent Counter()
    {
        var counter = new UnityEvent();
        counter.AddListener(() => ran++);
        return counter;
    }

    // A prefab waiting under an inactive parent, and a spawn point at (1, 2, 3) facing +x.
    static (GameObject prefab, GameObject point) Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.transform.SetParent(new GameObject("prefabs").transform);
        prefab.transform.parent.gameObject.SetActive(false);
        prefab.AddComponent<Rigidbody>();
        var point = new GameObject("point");
        point.transform.position = new Vector3(1, 2, 3);
        point.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        return (prefab, point);
    }

    /// <summary>
    /// Requires exactly one clone, sitting at the spawn point and pushed along its +x forward by
    /// the given velocity.
    /// </summary>
    static void FiredOnce(string name, string push)
    {
        var shot = Assert.Single(Clones(name));
        Assert.Equal($"(1.00, 2.00, 3.00) {push}", $"{shot.transform.position} {shot.GetComponent<Rigidbody>().velocity}");
    }

    [Theory]
    [InlineData("Player", true)]
    [InlineData("Fruit", false)]
    public void BenchTrigger_swaps_benches_for_the_player_only(string tag, bool swapped)
    {
        var trigger = Script<BenchTrigger>();
        (trigger.oldBench, trigger.newBench) = (new GameObject("old"), new GameObject("new"));
        trigger.newBench.SetActive(false);
        Send(trigger, "OnTriggerEnter", tag);
        Assert.Equal((!swapped, swapped), (trigger.oldBench.activeSelf, trigger.newBench.activeSelf));
    }

    [Fact]
    public void Billboard_looks_from_the_main_camera_as_it_moves()
    {
        var camera = Script<Camera>();
        camera.gameObject.tag = "MainCamera";
        var board = Script<Billboard>();
        board.transform.position = new Vector3(0, 0, 5);
        Frames(1);
        // Camera at the origin, board at (0, 0, 5): forward points from camera to board, (0, 0,
        // 1). With the camera moved to (5, 0, 5) the direction is (-5, 0, 0), which normalizes to
        // (-1, 0, 0).
        Assert.Equal("(0.00, 0.00, 1.00)", $"{board.transform.forward}");
        camera.transform.position = new Vector3(5, 0, 5);
        Frames(1);
        Assert.Equal("(-1.00, 0.00, 0.00)", $"{board.transform.forward}");
    }

    [Fact]
    public void CancelTeleport_cancels_the_hint()
    {
        var teleport = Script<Teleport>();
        Script<CancelTeleport>();
        // Teleport was added first, so in this single frame its Awake and Start run ahead of
        // CancelTeleport's at each stage, and the check sees the state after both.
        Frames(1);
        Assert.False(teleport.hintShowing);
    }

    [Theory]
    [InlineData(typeof(DisappearFruit), 10)]
    [InlineData(typeof(DisappearShuriken), 5)]
    public void Fruit_and_shuriken_disappear_on_time(Type script, int seconds)
    {
        var thing = script == typeof(DisappearFruit) ? Script<DisappearFruit>().gameObject : Script<DisappearShuriken>().gameObject;
        // Start runs in the first frame, so the object must still exist after exactly 4 × seconds
        // frames and be gone one frame later; for 10 s that means it survives 40 frames and goes
        // in the 41st.
        Frames(seconds * 4);
        Assert.False(thing == null);
        Frames(1);
        Assert.True(thing == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DoorAnim_scrubs_from_zero_to_one_and_back_with_the_left_hand_while_animstatus_is_set(bool animstatus)
    {
        var door = Script<DoorAnim>();
        (door.anim, door.animName, door.animstatus) = (door.gameObject.AddComponent<Animator>(), "Open", animstatus);
        (door.doorOpen, door.doorClose) = (Held(LeftHand), new SteamVR_Action_Boolean());
        // Fifty frames (12.5 s) pass with the left hand held from the start. Speed stays 0, so the
        // clip never plays by itself, and normalizedTime alone shows the scrub: half way, or
        // untouched when animstatus is off.
        Frames(50);
        Assert.Equal((0f, "Open", animstatus ? "0.50" : "0.00"), (door.anim.speed, door.anim.playing, $"{door.anim.normalizedTime:F2}"));
        if (!animstatus)
            return;
        Frames(100);
        // By 37.5 s in all, the scrub has reached the end and stays there, within a small
        // overshoot.
        Assert.InRange(door.anim.normalizedTime, 1, 1.011);
        // Releasing open and pressing close happen together, and both take effect on the next
        // frame.
        door.doorOpen.SetState(LeftHand, false);
        door.doorClose.SetState(LeftHand, true);
        Frames(150);
        Assert.InRange(door.anim.normalizedTime, -0.011, 0.0001);
    }

    [Fact]
    public void DoorAnimTrigger_starts_both_doors()
    {
        var trigger = Script<DoorAnimTrigger>();
        // Each door gets a disabled Animator plus an AudioSource, and the chained assignment
        // stores every door both in its field and in the array.
        var doors = new[] { trigger.DoorLeft = Script<Animator>(false).gameObject, trigger.DoorRight = Script<Animator>(false).gameObject };
        foreach (var door in doors)
            door.AddComponent<AudioSource>();
        Send(trigger, "OnTriggerEnter");
        Assert.All(doors, d => Assert.True(d.GetComponent<Animator>().enabled && d.GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void FlashingFlashlight_flickers_blue_and_red_while_held()
    {
        var torch = Script<FlashingFlashlight>();
        var light = Script<Light>();
        (torch.flashlightpress, torch.fLight, torch.audioSource, torch.flickerSpeed) =
            (new SteamVR_Action_Boolean(), light.gameObject, torch.gameObject.AddComponent<AudioSource>(), 0.5f);
        // With nothing pressed, the light is switched off in the first frame.
        Frames(1);
        Assert.False(torch.fLight.activeSelf);
        torch.flashlightpress.SetState(RightHand, true);
        Frames(1);
        Assert.Equal((true, true, Color.blue), (torch.fLight.activeSelf, torch.audioSource.isPlaying, light.color));
        // Two frames are 0.5 s, one flickerSpeed, after which the colour has turned from blue to
        // red.
        Frames(2);
        Assert.Equal(Color.red, light.color);
        torch.flashlightpress.SetState(RightHand, false);
        Frames(2);
        // After release the light and the sound stop, and the colour stays as it last was.
        Assert.Equal((false, false, Color.red), (torch.fLight.activeSelf, torch.audioSource.isPlaying, light.color));
    }

    [Fact]
    public void Flashlight_shows_the_light_while_the_right_hand_holds()
    {
        var torch = Script<Flashlight>();
        (torch.flashlightpress, torch.fLight) = (Held(RightHand), new GameObject("light"));
        torch.fLight.SetActive(false);
        Frames(1);
        Assert.True(torch.fLight.activeSelf);
        torch.flashlightpress.SetState(RightHand, false);
        Frames(1);
        Assert.False(torch.fLight.activeSelf);
    }

    [Fact]
    public void FruitCannon_fires_one_of_the_first_seven_fruits_a_second()
    {
        var cannon = Script<FruitCannon>();
        (var fruit, cannon.pointForInstantiation) = Prefab("fruit");
        // Seven copies of one prefab plus a distinct eighth: if no eighth clone appears after 400
        // more frames (100 s), the pick never reaches index 7.
        cannon.fruit_arr = Enumerable.Repeat(fruit, 7).Append(Prefab("eighth").prefab).ToArray();
        Frames(1);
        FiredOnce("fruit", "(4.00, 0.00, 0.00)");
        Frames(4);
        Assert.Single(Clones("fruit"));
        Frames(1);
        Assert.Equal(2, Clones("fruit").Length);
        Frames(400);
        Assert.Empty(Clones("eighth"));
    }

    [Theory]
    [InlineData("Player", 1)]
    [InlineData("Shuriken", 0)]
    public void GenericTrigger_runs_its_listeners_for_the_player_only(string tag, int runs)
    {
        var trigger = Script<GenericTrigger>();
        trigger.triggerAction = Counter();
        Send(trigger, "OnTriggerEnter", tag);
        Assert.Equal(runs, ran);
    }

    [Fact]
    public void HostileBenchInstantiation_replaces_the_bench_once()
    {
        var swap = Script<HostileBenchInstantiation>();
        (swap.newBench, swap.oldBench) = Prefab("bench");
        var old = swap.oldBench;
        Frames(3);
        Assert.True(old == null);
        var bench = Assert.Single(Clones("bench"));
        // A forward of (1, 0, 0) shows the clone took the old bench's rotation as well as its
        // position.
        Assert.Equal("(1.00, 2.00, 3.00) (1.00, 0.00, 0.00)", $"{bench.transform.position} {bench.transform.forward}");
    }

    [Fact]
    public void Instantiation_fires_one_projectile_a_left_hand_press()
    {
        var gun = Script<Instantiation>();
        (gun.projectile, gun.pointForInstantiation) = Prefab("shot");
        gun.fire = Held(LeftHand);
        // The held press gives one shot over three frames; a second shot would need a release and
        // a new press.
        Frames(3);
        FiredOnce("shot", "(20.00, 0.00, 0.00)");
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void ShurikenShooting_fires_one_shuriken_a_right_hand_press_while_enabled(bool enabled, int shots)
    {
        // A disabled script gets no Update, so the held button fires nothing.
        var gun = Script<ShurikenShooting>(enabled);
        (gun.projectile, gun.pointForInstantiation) = Prefab("shuriken");
        gun.fire = Held(RightHand);
        Frames(3);
        Assert.Equal(shots, Clones("shuriken").Length);
        if (enabled)
            FiredOnce("shuriken", "(20.00, 0.00, 0.00)");
    }

    [Fact]
    public void MoveWithPlatform_carries_the_player_and_keeps_it_after_leaving()
    {
        var zone = Script<MoveWithPlatform>();
        zone.Platform = new GameObject("platform");
        var player = Body("Player");
        player.transform.position = new Vector3(0, 1, 0);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Same(zone.Platform.transform, player.transform.parent);
        zone.Platform.transform.position = new Vector3(5, 0, 0);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        // Moving the platform by (5, 0, 0) carries its child from (0, 1, 0) to (5, 1, 0). Leaving
        // keeps that world position and returns the player to the root.
        Assert.Equal("(5.00, 1.00, 0.00)", $"{player.transform.position}");
        Assert.Null(player.transform.parent);
        Engine.LoadScene();
        // After a scene load the zone is destroyed while the player survives, so the player object
        // must have been marked to survive loads.
        Assert.True(zone == null);
        Assert.False(player.gameObject == null);
    }

    [Fact]
    public void OnCollision_runs_its_listeners_on_any_collision()
    {
        var hit = Script<OnCollision>();
        hit.collisionAction = Counter();
        Send(hit, "OnCollisionEnter", "Wall");
        Assert.Equal(1, ran);
    }

    // Enter enables every part, exit disables them all.
    static void EnterAndExit(Component trigger, Behaviour[] parts)
    {
        foreach (var (message, enabled) in new[] { ("OnTriggerEnter", true), ("OnTriggerExit", false) })
        {
            Send(trigger, message);
            Assert.All(parts, p => Assert.Equal(enabled, p.enabled));
        }
    }

    [Fact]
    public void PlatformAnimTrigger_runs_the_six_platforms_while_the_player_is_inside()
    {
        var trigger = Script<PlatformAnimTrigger>();
        // Six disabled Animations stand in for the platforms; entry must enable them all and exit
        // disable them all.
        var p = Enumerable.Range(0, 6).Select(i => Script<Animation>(false)).ToArray();
        (trigger.PlatformL1, trigger.PlatformL2, trigger.PlatformL3, trigger.PlatformL4, trigger.PlatformL5, trigger.PlatformL6) =
            (p[0].gameObject, p[1].gameObject, p[2].gameObject, p[3].gameObject, p[4].gameObject, p[5].gameObject);
        EnterAndExit(trigger, p);
    }

    [Fact]
    public void ShurikenTrigger_opens_the_range_while_the_player_is_inside()
    {
        var trigger = Script<ShurikenTrigger>();
        var t = Enumerable.Range(0, 3).Select(i => Script<Animator>(false)).ToArray();
        // The gun on objectAttachment also starts disabled and is checked together with the
        // targets.
        var gun = Script<ShurikenShooting>(false);
        (trigger.objectAttachment, trigger.ShurikenTarget1, trigger.ShurikenTarget2, trigger.ShurikenTarget3) =
            (gun.gameObject, t[0].gameObject, t[1].gameObject, t[2].gameObject);
        EnterAndExit(trigger, t.Append<Behaviour>(gun).ToArray());
    }

    [Fact]
    public void STargetCollision_shows_green_for_a_second_after_a_shuriken_hit_and_ignores_others()
    {
        var target = Script<STargetCollision>();
        var board = new GameObject("board").AddComponent<MeshRenderer>();
        (target.white_board, target.green) = (board.gameObject, new Material());
        board.material = target.white = new Material();
        // A Fruit hit must leave the board white.
        Send(target, "OnCollisionEnter", "Fruit");
        Assert.Same(target.white, board.material);
        // The first hit comes at 0 s and the board is green at 0.75 s. A second hit then, plus one
        // more frame (1.0 s), gives white, so a hit while green does not extend the second. A
        // third hit on white turns it green again.
        foreach (var (frames, green) in new[] { (3, true), (1, false), (3, true) })
        {
            Send(target, "OnCollisionEnter", "Shuriken");
            Frames(frames);
            Assert.Same(green ? target.green : target.white, board.material);
        }
    }

    [Theory]
    [InlineData("Fruit", 1)]
    [InlineData("Player", 0)]
    public void SwordCollision_runs_its_listeners_then_cuts_fruit_only(string tag, int runs)
    {
        var sword = Script<SwordCollision>();
        var other = Body(tag).gameObject;
        sword.collisionAction = new UnityEvent();
        // The listener adds 10 if the other object is already destroyed when it runs, and 1
        // otherwise. A total of exactly 1 with the fruit destroyed therefore shows that the
        // listeners run before the fruit goes.
        sword.collisionAction.AddListener(() => ran += other == null ? 10 : 1);
        sword.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
        Assert.Equal((runs, runs == 1), (ran, other == null));
    }

    [Fact]
    public void SwordTrigger_hands_out_the_sword_and_runs_the_cannon_while_inside()
    {
        var trigger = Script<SwordTrigger>();
        var cannon = Script<FruitCannon>(false);
        (trigger.sword, trigger.fruitCannon) = (Script<AudioSource>().gameObject, cannon.gameObject);
        trigger.sword.SetActive(false);
        Send(trigger, "OnTriggerEnter");
        // Entry shows the sword, starts its sound and enables the disabled cannon; exit hides the
        // sword and disables the cannon again.
        Assert.True(trigger.sword.activeSelf && trigger.sword.GetComponent<AudioSource>().isPlaying && cannon.enabled);
        Send(trigger, "OnTriggerExit");
        Assert.False(trigger.sword.activeSelf || cannon.enabled);
    }

    [Fact]
    public void Fruits_tester_turns_the_ten_fruits_by_delta_time_alternately()
    {
        var tester = Script<fruits_tester>();
        tester.fruits = Enumerable.Range(0, 10).Select(i => new GameObject("fruit")).ToArray();
        Frames(4);
        for (int i = 0; i < 10; i++)
            Assert.Equal(i % 2 == 0 ? 1 : -1, tester.fruits[i].transform.forward.x / Math.Sin(Math.PI / 180), 3);
    }
}
