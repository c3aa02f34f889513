/*
 * Checks the game scripts on a level built by Level, with a new xUnit instance, and so a new
 * level, for each test, its first frame already run. Each test acts through the scripts' public
 * methods, sends clicks through Input.Click and triggers through SendMessage, then reads the
 * components back. Parallel runs are turned off because every test shares the scene, clock and
 * input held in static fields.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Field initializers run before the constructor, so the frame the constructor plays starts
    /// this level's scripts.
    /// </summary>
    Level l = new Level();

    public JobTests() => Frame();

    static void Frame() => Host.Frame(.1f);
    static T Of<T>(GameObject g) => g.GetComponent<T>();
    static T Of<T>(Component c) => c.GetComponent<T>();
    static Color Colour(Component c) => Of<Renderer>(c).material.color;
    /// <summary>
    /// This is used where float sums may differ in their last digits; a difference of length under
    /// .001 counts as equal.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

    /// <summary>
    /// Message passes the collider only to methods that take a parameter, and every component on
    /// the trigger's object is offered it.
    /// </summary>
    void Enter(Component trigger, GameObject other) => trigger.gameObject.SendMessage("OnTriggerEnter", Of<Collider>(other));

    /// <summary>
    /// Asserts the layout while body is the one in play: the rig under it at (0, 1, 0), only its
    /// ClickToMove on, only the other's model shown, Player_Big's obstacle on just when
    /// Player_Small plays, and the given big radius.
    /// </summary>
    void RigOn(GameObject body, GameObject other, float bigRadius)
    {
        Assert.Same(body.transform, l.rig.transform.parent);
        Assert.Equal(new Vector3(0, 1, 0), l.rig.transform.localPosition);
        Assert.True(Of<ClickToMove>(body).enabled && !Of<ClickToMove>(other).enabled);
        Assert.True(other.transform.GetChild(0).gameObject.activeSelf && !body.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(body == l.small, Of<NavMeshObstacle>(l.big).enabled);
        Assert.Equal(bigRadius, Of<NavMeshAgent>(l.big).radius);
    }

    [Fact]
    public void StartsSmallWhenTheSizeIsSmallAndRemembersTheBigRadius()
    {
        // A new level is made so the size is already small before its first frame runs Start; the
        // radius of 2 is expected back after the switch, and 0 during small play.
        l = new Level();
        Assert.Same(l.state, GlobalState.instance);
        l.state.playerSize = "small";
        Of<NavMeshAgent>(l.big).radius = 2;
        Frame();
        RigOn(l.small, l.big, 0);
        PlayerManager.Change();
        RigOn(l.big, l.small, 2);
    }

    [Fact]
    public void SwitchingSizeMovesTheRigAndSwapsTheBodies()
    {
        RigOn(l.big, l.small, .5f);
        l.manager.privateChange();
        Assert.Equal("small", l.state.playerSize);
        RigOn(l.small, l.big, 0);
        PlayerManager.Change();
        Assert.Equal("big", l.state.playerSize);
        RigOn(l.big, l.small, .5f);
    }

    [Fact]
    public void AnUnsetSizeOnlyResetsTheRigOffset()
    {
        l.state.playerSize = null;
        l.rig.transform.localPosition = new Vector3(9, 9, 9);
        l.manager.privateChange();
        Assert.Null(l.state.playerSize);
        RigOn(l.big, l.small, .5f);
    }

    [Fact]
    public void AClickSendsOnlyTheEnabledBodyToThePointHit()
    {
        Input.Click(Vector3.zero);
        Frame();
        // The point comes from the engine's raycast. The camera sits at (0, 1.5, 0), Player_Big's
        // y of .5 plus the rig's 1, and looks along (0, -.5, cos 30°), so it falls 1.5 to the
        // ground top after 3 units, at z = 3·cos 30° = 1.5·1.7320508. Player_Small's agent has no
        // target, so its destination is its own position.
        Near(new Vector3(0, 0, 1.5f * 1.7320508f), Of<NavMeshAgent>(l.big).destination);
        Near(l.small.transform.position, Of<NavMeshAgent>(l.small).destination);
    }

    [Fact]
    public void GrabbingTogglesHoldColourAndAgentAndASizeSwitchDrops()
    {
        l.robot.Grab();
        Assert.True(l.robot.grabbed);
        Assert.Equal(Color.blue, Colour(l.robot));
        Assert.False(Of<NavMeshAgent>(l.robot).enabled);
        l.robot.Grab();
        Assert.False(l.robot.grabbed);
        Assert.Equal(Color.white, Colour(l.robot));
        Assert.True(Of<NavMeshAgent>(l.robot).enabled);
        l.robot.Grab();
        PlayerManager.Change();
        Frame();
        Assert.False(l.robot.grabbed);
        Assert.Equal(Color.white, Colour(l.robot));
        Assert.True(Of<NavMeshAgent>(l.robot).enabled);
    }

    [Fact]
    public void AHeldObjectIsSteeredToItsDistanceAtMostTenASecond()
    {
        Transform camera = l.cam.transform, robot = l.robot.transform;
        // This is the point straight ahead of the camera at the robot's distance before the grab;
        // the robot is then put 5 units and .5 units to its +x side.
        var target = camera.position + (robot.position - camera.position).magnitude * camera.forward;
        l.robot.Grab();
        robot.position = target + new Vector3(5, 0, 0);
        Frame();
        // Five units off gives -10, the cap in the test's name; half a unit gives -.5, equal to
        // the offset.
        Near(new Vector3(-10, 0, 0), Of<Rigidbody>(l.robot).velocity);
        robot.position = target + new Vector3(.5f, 0, 0);
        Frame();
        Near(new Vector3(-.5f, 0, 0), Of<Rigidbody>(l.robot).velocity);
    }

    [Fact]
    public void HoverTintsTheObjectAndItsChildrenUnlessHeld()
    {
        var lid = l.crate.transform.GetChild(0);
        l.crate.onPointerOver();
        Assert.Equal(new Color(.5f, .5f, 1), Colour(l.crate));
        Assert.Equal(new Color(.5f, .5f, 1), Colour(lid));
        l.crate.onPointerExit();
        Assert.Equal(Color.white, Colour(lid));
        l.crate.Grab();
        l.crate.onPointerOver();
        l.crate.onPointerExit();
        Assert.Equal(Color.blue, Colour(lid));
    }

    [Fact]
    public void AFallenObjectReturnsAtHeight100AtRest()
    {
        l.robot.transform.position = new Vector3(3, -201, 4);
        Of<Rigidbody>(l.robot).velocity = new Vector3(0, -5, 0);
        // Update runs before the host applies velocity, so exactly (3, 100, 4) also needs the
        // velocity zeroed in that frame; a -5 left in place would end the frame at y 99.5.
        Frame();
        Assert.Equal(new Vector3(3, 100, 4), l.robot.transform.position);
        Assert.Equal(Vector3.zero, Of<Rigidbody>(l.robot).velocity);
    }

    [Fact]
    public void UnlockingFreesTheBodyAndZeroesFriction()
    {
        l.crate.removeLock();
        Assert.False(Of<Rigidbody>(l.crate).isKinematic);
        Assert.Equal(0, Of<Collider>(l.crate).material.staticFriction);
        Assert.Equal(0, Of<Collider>(l.crate).material.dynamicFriction);
    }

    [Fact]
    public void APushIsMeasuredFromTheActingBodyTimesThePower()
    {
        var offset = l.ball.transform.position - l.small.transform.position;
        l.manager.privateChange();
        l.ball.Push();
        // No frame runs between the pushes, and the engine's AddForce adds to the velocity, so the
        // second expected value is the first push plus the second.
        Assert.Equal(offset * .5f, Of<Rigidbody>(l.ball).velocity);
        PlayerManager.Change();
        l.ball.pushableByBig = true;
        l.ball.Push();
        Near(offset * .5f + l.ball.transform.position - l.big.transform.position, Of<Rigidbody>(l.ball).velocity);
    }

    [Fact]
    public void TheWrongSizeIsRefusedAndBothFlagsLetEitherAct()
    {
        l.ball.Push();
        Assert.Equal(Vector3.zero, Of<Rigidbody>(l.ball).velocity);
        l.manager.privateChange();
        // As Player_Small, the asserts below expect each of these four actions to change nothing.
        l.crate.Grab();
        l.crate.removeLock();
        l.wall.Smash();
        l.flag.win();
        Assert.False(l.crate.grabbed);
        Assert.True(Of<Rigidbody>(l.crate).isKinematic);
        Assert.True(l.wall);
        Assert.Equal("level", SceneManager.GetActiveScene().name);
        // The robot allows both sizes, and the grab is expected to go through even with the size
        // null.
        l.state.playerSize = null;
        l.robot.Grab();
        Assert.True(l.robot.grabbed);
    }

    [Fact]
    public void SmashingDestroysTheThingAndItselfAndShowsTheOther()
    {
        l.wall.Smash();
        Assert.False(l.wall || l.boards);
        Assert.True(l.hole.activeSelf);
    }

    [Fact]
    public void WinningLoadsTheMenu()
    {
        l.flag.win();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadSceneLoadsTheSceneInItsField()
    {
        l.restartButton.name = "credits";
        l.restartButton.load();
        Assert.Equal("credits", SceneManager.GetActiveScene().name);
        Assert.False(l.crate);
    }

    [Fact]
    public void TheEndButtonTurnsTheDoorAndMovesTheBunny()
    {
        l.endButton.PushEnd();
        l.endButton.PushEnd();
        Assert.Equal(180, l.endDoor.transform.eulerAngles.y);
        Assert.Equal(new Vector3(-30, 0, 0), l.bunny.transform.position);
    }

    [Fact]
    public void SecretButtonsDestroyTheirDoorsAtEitherSize()
    {
        l.manager.privateChange();
        l.secretButton.Push();
        l.pushButton.Push();
        Assert.False(l.secretDoor || l.hiddenDoor);
    }

    [Fact]
    public void TheZoneSetsTheObstacleOfAGrabbableOnly()
    {
        Of<NavMeshObstacle>(l.big).enabled = true;
        Enter(l.zone, l.robot.gameObject);
        Enter(l.zone, l.big);
        Assert.False(Of<NavMeshObstacle>(l.robot).enabled);
        Assert.True(Of<NavMeshObstacle>(l.big).enabled);
    }

    [Fact]
    public void RainStopsAtFiveAndResumesWhenTheOldestHasMelted()
    {
        // After forty frames, five drops exist and the first still sits at the cloud.
        Level.Play(4);
        var drops = l.rain.transform;
        var first = drops.GetChild(0);
        Assert.Equal(5, drops.childCount);
        Assert.Equal(l.rain.rainCloud.transform.position, first.position);
        // By 5.5 seconds the first drop is shrinking; by 6 seconds it is destroyed while the count
        // is still five.
        Level.Play(1.5f);
        Assert.Equal(5, drops.childCount);
        Assert.InRange(first.localScale.x, .1f, .99f);
        Level.Play(.5f);
        Assert.False(first);
        Assert.Equal(5, drops.childCount);
    }

    [Fact]
    public void TheBunnyRunsToTheNextWaypointAndStopsAtANavPoint()
    {
        var agent = Of<NavMeshAgent>(l.bunny);
        var points = l.navList.transform;
        Assert.Equal(l.carrot.transform.position, agent.destination);
        Enter(l.bunny, l.small);
        Assert.Equal(points.GetChild(1).position, agent.destination);
        Assert.True(Of<Animator>(l.bunny).GetBool("isRunning"));
        Enter(l.bunny, l.small);
        Enter(l.bunny, l.small);
        Assert.Equal(points.GetChild(0).position, agent.destination);
        Enter(l.bunny, points.GetChild(2).gameObject);
        Assert.False(Of<Animator>(l.bunny).GetBool("isRunning"));
    }

    [Fact]
    public void TheHudIsScaledAndCounterRollsTheCameraYawSinceStart()
    {
        l = new Level();
        // The camera is turned before the first frame, so the yaw at start is 30. The second turn
        // brings it to 60, and a counter-roll of -30 wraps to 330 in eulerAngles.
        l.cam.transform.Rotate(0, 30, 0);
        Frame();
        Assert.Equal(new Vector3(5, 5, 5), l.hud.transform.localScale);
        l.cam.transform.Rotate(0, 30, 0);
        Frame();
        Frame();
        Assert.Equal(330, l.hud.transform.eulerAngles.z, 3);
    }
}
