/*
 * Builds one playable copy of the level in code. After the scene is emptied, the constructor makes
 * each object with Make, Body or Thing, adds the components the game scripts read, wires their
 * fields to one another and keeps every reference public. No script has started yet: the host's
 * next Frame calls each Start, so callers may change fields such as the size in between. Play then
 * drives that same loop in tenth-second steps.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

// The host's part: loads the scene "level" and makes the objects that its scene would hold,
// with their public fields set as the Inspector would.
public class Level
{
    public GlobalState state;
    public PlayerManager manager;
    public GameObject big, small, rig, cam, boards, hole, endDoor, secretDoor, hiddenDoor, carrot, navList;
    public Grabbable crate, robot;
    public PushPull ball;
    public Destroyable wall;
    public ButtonEnd endButton;
    public ButtonSecretDoor secretButton;
    public PushButton pushButton;
    public GrabbableObstacleToggler zone;
    public makeItRain rain;
    public runAround bunny;
    public FollowCamera hud;
    public ClickToWin flag;
    public LoadScene restartButton;

    public Level()
    {
        // In this UnityEngine, loading destroys every object still in the scene and creates none,
        // so the objects made below are all there is.
        SceneManager.LoadScene("level");
        state = Make("GlobalState").AddComponent<GlobalState>();
        state.playerSize = "big";
        var ground = Make("Ground", 0, -.5f, 0);
        ground.transform.localScale = new Vector3(100, 1, 100);
        ground.AddComponent<Collider>();
        // Body takes y and size but puts z at 0, so Player_Big sits at (0, .5, 0) and Player_Small
        // at (5, .25, 0), each with its half height above the ground top at y 0.
        big = Body("Player_Big", 0, .5f, 1);
        small = Body("Player_Small", 5, .25f, .5f);
        state.playerSmallTransform = small.transform;
        state.playerBigTransform = big.transform;
        rig = Make("CameraStuff");
        cam = Make("Main Camera", parent: rig.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // A 30 degree pitch tilts the camera's forward down to (0, -.5, cos 30°), so rays from it
        // reach the ground in front of the body.
        cam.transform.eulerAngles = new Vector3(30, 0, 0);
        manager = Make("PlayerManager").AddComponent<PlayerManager>();
        manager.big = big;
        manager.small = small;
        // Child 0 is the model that Body makes, the only child it gives.
        manager.bigModel = big.transform.GetChild(0).gameObject;
        manager.smallModel = small.transform.GetChild(0).gameObject;
        manager.cameraStuff = rig;

        // The crate: big only, locked, with a child renderer; the robot: either size, tagged "agent".
        crate = Thing("Crate", -3, 4).AddComponent<Grabbable>();
        // The chain stores true in isKinematic and then copies that value into grabbableByBig.
        crate.grabbableByBig = crate.GetComponent<Rigidbody>().isKinematic = true;
        Make("Lid", parent: crate.transform).AddComponent<Renderer>();
        robot = Thing("Robot", 3, 4).AddComponent<Grabbable>();
        robot.grabbableBySmall = robot.grabbableByBig = true;
        robot.gameObject.tag = "agent";
        robot.gameObject.AddComponent<NavMeshAgent>();
        robot.gameObject.AddComponent<NavMeshObstacle>();
        ball = Thing("Ball", -3, -4).AddComponent<PushPull>();
        ball.pushOrPull = 1;
        ball.pushableBySmall = true;

        wall = Make("Wall").AddComponent<Destroyable>();
        wall.destroyableByBig = true;
        wall.thingToDestroy = boards = Make("Boards");
        wall.thingToToggleRender = hole = Make("Hole");
        hole.SetActive(false);

        carrot = Make("Carrot", -10, .25f, 15);
        navList = Make("NavList");
        for (int i = 0; i < 3; i++)
        {
            // Three points at x -15, -10 and -5 and z 20 are made as children of NavList in that
            // order, so GetChild(i) is the i-th one made.
            var point = Make("NavPoint", -15 + 5 * i, .25f, 20, navList.transform);
            point.tag = "NavPoint";
            point.AddComponent<Collider>();
        }
        var rabbit = Make("Bunny", -10, .25f, 10);
        rabbit.AddComponent<Animator>();
        rabbit.AddComponent<NavMeshAgent>();
        bunny = rabbit.AddComponent<runAround>();
        bunny.goal = carrot.transform;
        bunny.NavList = navList;
        bunny.bunny = rabbit;

        endButton = Make("EndButton").AddComponent<ButtonEnd>();
        endButton.endDoor = endDoor = Make("EndDoor");
        endButton.bunny = rabbit;
        secretButton = Make("SecretButton").AddComponent<ButtonSecretDoor>();
        secretButton.secretDoor = secretDoor = Make("SecretDoor");
        pushButton = Make("PushButton").AddComponent<PushButton>();
        pushButton.secretDoor = hiddenDoor = Make("HiddenDoor");

        zone = Make("ObstacleZone").AddComponent<GrabbableObstacleToggler>();
        rain = Make("Rain").AddComponent<makeItRain>();
        rain.thingToRain = Make("Drop");
        rain.thingToRain.AddComponent<Melt>();
        rain.rainCloud = Make("Cloud", 0, 10);

        var canvas = new GameObject("Hud");
        // Adding RectTransform replaces the GameObject's plain Transform, so canvas.transform is
        // the RectTransform that FollowCamera works on.
        canvas.AddComponent<RectTransform>();
        hud = canvas.AddComponent<FollowCamera>();
        hud.camera = cam;
        flag = Make("Flag").AddComponent<ClickToWin>();
        flag.bigCanWin = true;
        restartButton = Make("RestartButton").AddComponent<LoadScene>();
        restartButton.name = "level";
    }

    // Plays frames of a tenth of a second.
    public static void Play(float seconds)
    {
        // The count rounds seconds times ten to the nearest whole frame: Play(1.5) runs 15 frames,
        // and Play(.04) runs none.
        for (int i = 0; i < (int)(seconds * 10 + .5f); i++) Host.Frame(.1f);
    }

    /// <summary>
    /// The parent is set before the coordinates, so x, y and z are local to the parent, or world
    /// coordinates when it is null.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Body(string name, float x, float y, float size)
    {
        var g = Make(name, x, y, 0);
        g.transform.localScale = Vector3.one * size;
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<NavMeshObstacle>();
        g.AddComponent<ClickToMove>();
        g.AddComponent<Collider>();
        Make(name + "Model", parent: g.transform).AddComponent<Renderer>();
        return g;
    }

    static GameObject Thing(string name, float x, float z)
    {
        // At y .5 a Thing's unit box rests on the ground top; its Rigidbody, Collider and Renderer
        // sit on the object itself, where the tests read them.
        var g = Make(name, x, .5f, z);
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        g.AddComponent<Renderer>();
        return g;
    }
}
