// The host's part: builds one scene of the scripts, wired as a level would be, and plays a short walk.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Valve.VR;
using Valve.VR.InteractionSystem;
using static Valve.VR.SteamVR_Input_Sources;

// Prefabs sit under this inactive object, so activeInHierarchy keeps them out of every frame and
// out of Live; their clones are made at the root and start active.
var prefabs = Obj("Prefabs");
prefabs.SetActive(false);
// This Player-tagged collider is the body that Send hands to every zone.
var player = Add<Collider>("Player", "Player");
// Tagged MainCamera so Camera.main finds it; it stays at the origin, which the sign turns to face.
Add<Camera>("Camera", "MainCamera");
// Teleport's Awake publishes Teleport.instance, which the summary reads for hintShowing.
Add<Teleport>("Teleporting");
Add<CancelTeleport>("NoTeleportHint");
var sign = Add<Billboard>("Sign");
sign.transform.position = new Vector3(3, 2, 4);
var (left, right) = (Obj("LeftHand"), Obj("RightHand"));
// Two shared buttons. leftFire drives the gate and the left-hand gun, and rightFire drives the
// thrower and both torches, so one press reaches several scripts.
var (leftFire, rightFire) = (new SteamVR_Action_Boolean(), new SteamVR_Action_Boolean());

var generic = Add<GenericTrigger>("Entrance");
generic.triggerAction = Event(() => Debug.Log("Entrance: welcome"));
var bench = Add<BenchTrigger>("BenchZone");
(bench.oldBench, bench.newBench) = (Obj("OldBench"), Obj("NewBench"));
// Starts hidden, so the summary's old/new pair shows whether the bench swap ran.
bench.newBench.SetActive(false);
var hostile = Add<HostileBenchInstantiation>("HostileBench");
(hostile.oldBench, hostile.newBench) = (Obj("BrokenBench"), Obj("Bench", "Untagged", prefabs));

var doors = Add<DoorAnimTrigger>("DoorZone");
(doors.DoorLeft, doors.DoorRight) = (Add<AudioSource>("DoorLeft").gameObject, Add<AudioSource>("DoorRight").gameObject);
doors.DoorLeft.AddComponent<Animator>().enabled = doors.DoorRight.AddComponent<Animator>().enabled = false;
// The gate opens while leftFire is held; its close action is a fresh button that is never pressed.
var gate = Add<DoorAnim>("Gate");
(gate.anim, gate.animName, gate.animstatus, gate.doorOpen, gate.doorClose) =
    (gate.gameObject.AddComponent<Animator>(), "GateOpen", true, leftFire, new SteamVR_Action_Boolean());

var platforms = Add<PlatformAnimTrigger>("PlatformZone");
var lifts = Enumerable.Range(1, 6).Select(i => Add<Animation>("PlatformL" + i)).ToArray();
(platforms.PlatformL1, platforms.PlatformL2, platforms.PlatformL3, platforms.PlatformL4, platforms.PlatformL5, platforms.PlatformL6) =
    (lifts[0].gameObject, lifts[1].gameObject, lifts[2].gameObject, lifts[3].gameObject, lifts[4].gameObject, lifts[5].gameObject);
// The ride rides on the first lift, which the walk raises to y = 2.
var ride = Add<MoveWithPlatform>("Ride");
(ride.Platform, ride.Player) = (lifts[0].gameObject, player.gameObject);

// Clones keep the Shuriken tag and get a copy of this Rigidbody, so each shot has one to be given
// a velocity.
var shuriken = Add<DisappearShuriken>("Shuriken", "Shuriken", prefabs).gameObject;
shuriken.AddComponent<Rigidbody>();
var thrower = right.AddComponent<ShurikenShooting>();
(thrower.pointForInstantiation, thrower.projectile, thrower.fire, thrower.enabled) = (right, shuriken, rightFire, false);
var range = Add<ShurikenTrigger>("ShurikenZone");
var targets = Enumerable.Range(1, 3).Select(i => Add<Animator>("ShurikenTarget" + i)).ToArray();
(range.objectAttachment, range.ShurikenTarget1, range.ShurikenTarget2, range.ShurikenTarget3) =
    (right, targets[0].gameObject, targets[1].gameObject, targets[2].gameObject);
var target = targets[0].gameObject.AddComponent<STargetCollision>();
var board = Add<MeshRenderer>("WhiteBoard");
(target.white_board, target.green) = (board.gameObject, new Material { name = "green" });
board.material = target.white = new Material { name = "white" };

var cannon = Add<FruitCannon>("FruitCannon");
(cannon.enabled, cannon.pointForInstantiation) = (false, Obj("CannonMouth"));
// Seven fruit prefabs tagged Fruit; because the prefabs are inactive, Live("Fruit") counts only
// fired clones.
cannon.fruit_arr = new[] { "Apple", "Banana", "Cherry", "Kiwi", "Lemon", "Orange", "Pear" }
    .Select(name => Add<DisappearFruit>(name, "Fruit", prefabs).gameObject).ToArray();
foreach (var fruit in cannon.fruit_arr)
    fruit.AddComponent<Rigidbody>();
var sword = Add<AudioSource>("Sword").gameObject;
sword.SetActive(false);
int cuts = 0;
sword.AddComponent<SwordCollision>().collisionAction = Event(() => cuts++);
var swordZone = Add<SwordTrigger>("SwordZone");
(swordZone.sword, swordZone.fruitCannon) = (sword, cannon.gameObject);
var wall = Add<OnCollision>("Wall");
wall.collisionAction = Event(() => Debug.Log("Wall: hit"));
Add<fruits_tester>("FruitStand").fruits = Enumerable.Range(0, 10).Select(i => Obj("ShowFruit" + i)).ToArray();

var torch = left.AddComponent<Flashlight>();
(torch.flashlightpress, torch.fLight) = (rightFire, Obj("TorchLight"));
var flashing = left.AddComponent<FlashingFlashlight>();
(flashing.flashlightpress, flashing.fLight, flashing.audioSource, flashing.flickerSpeed) =
    (rightFire, Add<Light>("FlashingLight").gameObject, left.AddComponent<AudioSource>(), 0.3f);
var gun = left.AddComponent<Instantiation>();
(gun.pointForInstantiation, gun.projectile, gun.fire) = (left, shuriken, leftFire);

// The walk: zones entered and left, buttons pressed and released, hits delivered.
Run(0.5f);
Send("OnTriggerEnter", generic, bench, doors, platforms, ride);
// SetState marks the change for the next frame, so the press reads as down on the first frame of
// the following Run.
leftFire.SetState(LeftHand, true);
// The lift is moved while the ride holds the player as a child, so the player's world position
// follows it.
lifts[0].transform.position = new Vector3(0, 2, 0);
Run(1);
leftFire.SetState(LeftHand, false);
Send("OnTriggerExit", ride, platforms);
Send("OnTriggerEnter", range);
rightFire.SetState(RightHand, true);
Run(0.5f);
// Strikes the target with the first active shuriken clone.
target.gameObject.SendMessage("OnCollisionEnter", new Collision(Live("Shuriken(Clone)").First()));
// Captured right after the hit, before later frames change the board and the light.
var (flicker, hit) = (flashing.fLight.GetComponent<Light>().color, board.material.name);
rightFire.SetState(RightHand, false);
Send("OnTriggerExit", range);
Send("OnTriggerEnter", swordZone);
Run(2.5f);
int fired = Live("Fruit").Length;
sword.SendMessage("OnCollisionEnter", new Collision(Live("Fruit").First()));
Send("OnTriggerExit", swordZone);
wall.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
// Long enough for the ten- and five-second lifetimes the tests check to run out before the
// summary.
Run(11);

Console.WriteLine($"benches old/new {bench.oldBench.activeSelf}/{bench.newBench.activeSelf}, broken one replaced {hostile.oldBench == null}; " +
    $"doors playing {doors.DoorLeft.GetComponent<AudioSource>().isPlaying}; gate at {gate.anim.normalizedTime:F2}; player at {player.transform.position} " +
    $"under {player.transform.parent?.name ?? "the root"}; target {hit}, now {board.material.name}; light {flicker}, now {flashing.fLight.activeSelf}; " +
    $"fruit fired {fired}, cut {cuts}, left {Live("Fruit").Length}; sign faces {sign.transform.forward}; teleport hint {Teleport.instance.hintShowing}");

static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
{
    var g = new GameObject(name) { tag = tag };
    g.transform.SetParent(parent?.transform);
    return g;
}

static T Add<T>(string name, string tag = "Untagged", GameObject parent = null) where T : Component, new() =>
    Obj(name, tag, parent).AddComponent<T>();

static UnityEvent Event(UnityAction action)
{
    var e = new UnityEvent();
    e.AddListener(action);
    return e;
}

// Not static, because it reads the local player; every zone gets that same collider as the body
// entering or leaving.
void Send(string message, params Component[] zones)
{
    foreach (var zone in zones)
        zone.gameObject.SendMessage(message, player);
}

// Matches by name or tag, active objects only: inactive prefabs are skipped, and destroyed objects
// have already left the scene list.
static GameObject[] Live(string nameOrTag) =>
    Engine.scene.Where(g => (g.name == nameOrTag || g.tag == nameOrTag) && g.activeInHierarchy).ToArray();

// Steps in 0.1 s frames until the float counter reaches the given seconds.
static void Run(float seconds)
{
    for (float t = 0; t < seconds; t += 0.1f)
        Engine.RunFrame(0.1f);
}
