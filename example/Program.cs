// The start: builds the level and plays it, calling handlers as the scene's buttons would and
// delivering triggers with SendMessage as physics would.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

var l = new Level();
var bigAgent = l.big.GetComponent<NavMeshAgent>();
// This first frame calls Start on every script of the new level before any of the actions below.
Host.Frame(.1f);
Say("start", $"size {GlobalState.instance.playerSize}, camera under {l.rig.transform.parent.name} at {l.rig.transform.localPosition}, "
    + $"ClickToMove big {l.big.GetComponent<ClickToMove>().enabled} small {l.small.GetComponent<ClickToMove>().enabled}");
// The press lasts one frame, because Frame clears it at its end; the ten frames of Play(1) then
// move Player_Big .35 units each toward the point hit.
Input.Click(Vector3.zero);
Level.Play(1);
Say("click the ground", $"Player_Big heads for {bigAgent.destination}, now at {l.big.transform.position}");

var crate = l.crate;
crate.onPointerOver();
// The colours are read between pointing and leaving, because leaving restores them.
var hover = $"{Colour(crate)}, its lid {Colour(crate.transform.GetChild(0))}";
crate.onPointerExit();
Say("point at the crate, then away", $"{hover}, then {Colour(crate)}");
crate.removeLock();
Say("unlock the crate", $"kinematic {crate.GetComponent<Rigidbody>().isKinematic}, friction {crate.GetComponent<Collider>().material.staticFriction}");
crate.Grab();
Host.Frame(.1f);
Say("grab the crate", $"{Colour(crate)}, velocity {crate.GetComponent<Rigidbody>().velocity}");
l.robot.Grab();
// This is read between the two grabs, because the second grab drops the robot again.
var agentHeld = l.robot.GetComponent<NavMeshAgent>().enabled;
l.robot.Grab();
Say("grab and drop the robot", $"agent enabled {agentHeld}, then {l.robot.GetComponent<NavMeshAgent>().enabled}");
l.wall.Smash();
// The casts use Object's bool operator, which is false once an object is destroyed even though the
// reference is still set.
Say("smash the wall", $"wall there {(bool)l.wall}, boards there {(bool)l.boards}, hole shown {l.hole.activeSelf}");

l.manager.privateChange();
Host.Frame(.1f);
Say("switch size", $"size {GlobalState.instance.playerSize}, camera under {l.rig.transform.parent.name}, "
    + $"big agent radius {bigAgent.radius}, big obstacle {l.big.GetComponent<NavMeshObstacle>().enabled}, crate held {crate.grabbed}");
l.ball.Push();
Say("push the ball", $"velocity {l.ball.GetComponent<Rigidbody>().velocity}");
PlayerManager.Change();
Say("switch back", $"size {GlobalState.instance.playerSize}, big agent radius {bigAgent.radius}");

l.zone.gameObject.SendMessage("OnTriggerEnter", l.robot.GetComponent<Collider>());
Say("the robot enters the zone", $"obstacle enabled {l.robot.GetComponent<NavMeshObstacle>().enabled}");
// The crate is put far below the ground; the next frame shows where it is returned and with what
// velocity.
crate.transform.position = new Vector3(-3, -300, 4);
Host.Frame(.1f);
Say("the crate falls off", $"back at {crate.transform.position}, velocity {crate.GetComponent<Rigidbody>().velocity}");
l.endButton.PushEnd();
Say("press the end button", $"door turned {l.endDoor.transform.eulerAngles.y}, bunny at {l.bunny.transform.position}");
l.secretButton.Push();
l.pushButton.Push();
Say("press the secret buttons", $"doors there {(bool)l.secretDoor} {(bool)l.hiddenDoor}");

var first = l.rain.transform.GetChild(0);
var counts = "";
// Play(1) runs after each count is read, so the six counts are taken at 0 to 5 seconds.
for (int i = 0; i < 6; i++, Level.Play(1)) counts += l.rain.transform.childCount + " ";
// !first is true once the first drop has been destroyed.
Say("watch the rain", $"drops a second apart {counts.Trim()}, the first melted {!first}");
// SendMessage stands in for physics: the bunny receives Player_Small's collider as if Player_Small
// had entered its trigger.
l.bunny.gameObject.SendMessage("OnTriggerEnter", l.small.GetComponent<Collider>());
Say("Player_Small reaches the bunny", $"it heads for {l.bunny.GetComponent<NavMeshAgent>().destination}, running {l.bunny.GetComponent<Animator>().GetBool("isRunning")}");
l.bunny.gameObject.SendMessage("OnTriggerEnter", l.navList.transform.GetChild(1).GetComponent<Collider>());
Say("the bunny reaches a NavPoint", $"running {l.bunny.GetComponent<Animator>().GetBool("isRunning")}");
l.cam.transform.Rotate(0, 30, 0);
Host.Frame(.1f);
Say("turn the camera 30 degrees", $"HUD scale {l.hud.transform.localScale}, roll {l.hud.transform.eulerAngles.z}");

// Loading only empties the scene, so a new Level is built before the flag can be clicked.
l.restartButton.load();
Say("press restart", $"scene {SceneManager.GetActiveScene().name}, old crate there {(bool)crate}");
l = new Level();
Host.Frame(.1f);
l.flag.win();
Say("click the flag", $"scene {SceneManager.GetActiveScene().name}");

// This reads the Renderer on the component's own object, not on its children.
static string Colour(Component c) => c.GetComponent<Renderer>().material.color.ToString();
static void Say(string action, object result) => Console.WriteLine($"{action}: {result}");
