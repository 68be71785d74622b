/*
 * Plays the game's scenes frame by frame through the stub engine and checks what the scripts do to
 * positions, velocities, labels, colours and hints. Each test starts with Load, which sets the two
 * scenes, wipes saved values, loads a scene and plays one frame so that the Start methods have
 * run. The test then drives Input and Run as a player would. Launch imitates a drag: press at the
 * screen centre, drag down a given number of pixels over one frame, release. The engine, input and
 * saved values are static and shared, so the assembly attribute turns off parallel runs to keep
 * one test's frames out of another's.
 */
using DG.Tweening;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, played through the host's scenes in example/.
public class JobTests
{
    /// <summary>
    /// Clearing saved values first keeps anything saved by an earlier test out of this one.
    /// </summary>
    static GameObject Load(int scene)
    {
        SceneManager.scenesInBuild = new Action[] { Scenes.Title, Scenes.Climb };
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(scene);
        Run(1);
        return Find("Ball");
    }

    /// <summary>
    /// Only scene objects are searched, so prefabs are never found; the first match wins, and null
    /// means there is none.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// The object must exist, since a null from Find throws here.
    /// </summary>
    static bool Shown(string name) => Find(name).activeSelf;

    /// <summary>
    /// Names come in scene order, so Hint2 precedes Hint3; when no hint is shown the result is an
    /// empty string.
    /// </summary>
    static string Hints() => string.Join(",", Engine.objects.Where(o => o.name.StartsWith("Hint") && o.activeSelf).Select(o => o.name));

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    // Presses on the ball, at the screen's centre under the following camera, drags down and lets go.
    static void Launch(float pixels, int frames)
    {
        // (322, 570) is the centre of the 644 by 1140 screen. At 100 pixels a unit, a drag of 230
        // pixels is 2.3 units.
        Input.mousePosition = new Vector3(322, 570, 0);
        Input.Press(KeyCode.Mouse0);
        Run(1);
        Input.mousePosition = new Vector3(322, 570 - pixels, 0);
        Run(1);
        Input.Release(KeyCode.Mouse0);
        Run(frames);
    }

    /// <summary>
    /// Two vectors count as equal when they are within 0.01 units of each other.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

    [Fact]
    public void StartButtonOpensTheClimb()
    {
        // LoadScene clears the scene before building the climb, so the climb's Pointer is there
        // and the title's FloorMap is gone.
        Load(0);
        Find("Start").GetComponent<BgEvents>().EnterMainScene();
        Assert.NotNull(Find("Pointer"));
        Assert.Null(Find("FloorMap"));
    }

    [Fact]
    public void FloorMapStacksTwentyPlatformsAndTwentyMoreOfOnePrefabAsTheBallNears()
    {
        var ball = Load(0);
        // The copies go up from the ground at -2 in steps of 2.5: -0.5, then 2, and on to 48 for
        // the twentieth.
        var floors = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.transform.position).ToList();
        Assert.Equal(Enumerable.Range(1, 20).Select(i => -2 + 2.5f * i), floors.Select(p => p.y));
        Assert.All(floors, p => Assert.InRange(p.x, -2.47f, 2.49f));
        // Putting the ball 10 below the top copy, at 38, makes one frame add twenty more, all
        // copies of one prefab, still 2.5 apart from 48.
        ball.transform.position = new Vector3(0, floors[19].y - 10, 0);
        Run(1);
        var more = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Skip(20).ToList();
        Assert.Single(more.Select(o => o.name).Distinct());
        Assert.Equal(Enumerable.Range(1, 20).Select(i => floors[19].y + 2.5f * i), more.Select(o => o.transform.position.y));
        Assert.All(more, o => Assert.InRange(o.transform.position.x, -2.31f, 2.31f));
        // Five fresh loads together must yield at least one FloorThree copy.
        Assert.Contains("FloorThree(Clone)", Enumerable.Range(0, 5).SelectMany(i => { Load(0); return Engine.objects.Select(o => o.name).ToList(); }));
    }

    [Fact]
    public void ColourPlatformRerollsOnceASecond()
    {
        Load(0);
        // The last Floor copy is picked, and currentColor indexes the order red, yellow, blue.
        var floor = Engine.objects.Last(o => o.name == "Floor(Clone)").GetComponent<Floor>();
        var colours = new[] { Color.red, Color.yellow, Color.blue };
        Run(1);
        Assert.Equal(colours[(int)floor.currentColor], floor.ima.color);
        // After blanking, the colour holds through 59 frames and is set again on the 60th, one
        // second at 60 frames a second.
        floor.ima.color = default;
        Run(59);
        Assert.Equal(default, floor.ima.color);
        Run(1);
        Assert.Equal(colours[(int)floor.currentColor], floor.ima.color);
    }

    [Fact]
    public void MovingPlatformGoesRightAndTurnsBackPastThreeUnitsEitherSide()
    {
        Load(1);
        var moving = Find("Moving").transform;
        var xs = Enumerable.Range(0, 600).Select(i =>
        {
            Run(1);
            return moving.position.x;
        }).ToList();
        // Load has already played one frame, so two frames at one unit a second give 2/60.
        Assert.Equal(2 / 60f, xs[0], 4);
        // 600 frames are ten seconds: enough to go 3 right and 6 back left. Each turn may
        // overshoot by less than one frame's step of 1/60.
        Assert.InRange(xs.Max(), 3, 3.02f);
        Assert.InRange(xs.Min(), -3.02f, -3);
    }

    [Fact]
    public void BreakingPlatformGoesAtItsFirstTouch()
    {
        Load(0);
        Assert.NotNull(Find("Breaking"));
        // Within 60 frames the bouncing ball reaches the platform and it is removed.
        Run(60);
        Assert.Null(Find("Breaking"));
    }

    [Fact]
    public void CleanUpTriggerDestroysWhatEntersAndLogsItsName()
    {
        Load(0);
        // Debug.Log writes to Console, so redirecting Console catches the logged name.
        var log = new StringWriter();
        Console.SetOut(log);
        // Putting Ground onto the Destroyer makes them overlap. The trigger's Enter comes during
        // that frame's physics, and the removal comes at the frame's end.
        Find("Ground").transform.position = Find("Destroyer").transform.position;
        Run(1);
        Assert.Null(Find("Ground"));
        Assert.Contains("Ground", log.ToString());
    }

    [Fact]
    public void CameraKeepsItsOffsetToTheBall()
    {
        var ball = Load(0);
        Run(40);
        // The camera starts at y 0 and z -10 with the ball at -1.213, and after 40 frames that
        // difference of (0, 1.213, -10) is unchanged.
        Near(new Vector3(0, 1.213f, -10), Find("Main Camera").transform.position - ball.transform.position);
    }

    [Fact]
    public void BallBouncesOnFloorsIsSteeredAndLabelled()
    {
        var ball = Load(0);
        Run(15);
        // The ball starts just above the ground, so a y speed over 7 within 15 frames shows it has
        // bounced up.
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 7);
        float best = 0;
        void Steer(KeyCode key, float x)
        {
            Input.Press(key);
            for (int i = 0; i < 30; i++)
            {
                Run(1);
                best = Math.Max(best, ball.transform.position.y + 1.213f);
            }
            Input.Release(key);
            Assert.Equal(x, ball.transform.position.x, 2);
        }
        Steer(KeyCode.D, 1.5f);
        Steer(KeyCode.A, 0);
        var up = ball.GetComponent<PlayerUp>();
        // Both labels show whole units cut down by the int cast, so 3.9 reads 3: the score shows
        // the current height and the best label the greatest.
        Assert.Equal(((int)(ball.transform.position.y + 1.213f)).ToString(), up.currentScore.text);
        Assert.Equal(((int)best).ToString(), up.maxScroe.text);
    }

    [Fact]
    public void BallWrapsAtBothEdges()
    {
        var ball = Load(0);
        // Past the right edge at 3.3 the ball reappears at -2.44; past the left edge at -3.3 it
        // reappears at 2.42.
        ball.transform.position = new Vector3(3.3f, 0, 0);
        Run(1);
        Assert.Equal(-2.44f, ball.transform.position.x);
        ball.transform.position = new Vector3(-3.3f, 0, 0);
        Run(1);
        Assert.Equal(2.42f, ball.transform.position.x);
    }

    [Fact]
    public void DragAimsAndReleaseLaunchesOppositeTheClampedDrag()
    {
        var ball = Load(1);
        var line = Find("Line").GetComponent<LineRenderer>();
        var model = Find("Model").transform;
        Input.mousePosition = new Vector3(322, 570, 0);
        Input.Press(KeyCode.Mouse0);
        Run(1);
        // Moving from the centre to (622, -30) is a drag of 300 and -600 pixels, which is (3, -6)
        // units. The aim line runs from the ball by that much, and the model turns.
        Input.mousePosition = new Vector3(622, -30, 0);
        Run(1);
        Near(ball.transform.position, line.positions[0]);
        Near(ball.transform.position + new Vector3(3, -6, 0), line.positions[1]);
        Assert.NotEqual(Quaternion.Euler(Vector3.zero), model.localRotation);
        // On release the line collapses and the model's turn is undone. The sound plays once at
        // full volume, and the ball leaves at speed 20 against the drag, along (-3, 6): about
        // (-8.94, 17.89).
        Input.Release(KeyCode.Mouse0);
        Run(1);
        Near(line.positions[0], line.positions[1]);
        Assert.Equal(Quaternion.Euler(Vector3.zero), model.localRotation);
        var sound = ball.GetComponent<AudioSource>();
        Assert.Equal((1f, 1), (sound.volume, sound.plays));
        Near(new Vector3(-3, 6, 0).normalized * 20, ball.GetComponent<Rigidbody2D>().velocity);
    }

    [Theory]
    [InlineData(140, 0.3f)]
    [InlineData(300, 0.6f)]
    public void ShorterDragsPlayTheSoundSofter(float pixels, float volume)
    {
        var ball = Load(1);
        Launch(pixels, 1);
        Assert.Equal(volume, ball.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void BallLandsOnAFloorFromAboveRidesItAndCannotAimAfterLeavingIt()
    {
        var ball = Load(1);
        var rig = ball.GetComponent<Rigidbody2D>();
        // A 230-pixel drag and 90 frames land the ball on Moving, which becomes its parent; its
        // gravity and velocity are zeroed so it rides along.
        Launch(230, 90);
        var moving = Find("Moving").transform;
        Assert.Equal(moving, ball.transform.parent);
        Assert.Equal((0f, Vector2.zero), (rig.gravityScale, rig.velocity));
        var x = ball.transform.position.x;
        Run(30);
        // 30 frames at the platform's one unit a second carry it 0.5.
        Assert.Equal(x + 0.5f, ball.transform.position.x, 2);
        // Launching again takes the ball off the platform into the sky, with the gravity
        // PlyerShoot holds. A third launch in the sky plays no sound, so the count stays 2.
        Launch(300, 5);
        Assert.Null(ball.transform.parent);
        Assert.True(ball.GetComponent<PlyerShoot>().inSky);
        Assert.Equal(ball.GetComponent<PlyerShoot>().gravityScale, rig.gravityScale);
        Launch(300, 1);
        Assert.Equal(2, ball.GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void BallPassesUpThroughFloorsAndLabelsAndGravityStepFollowItsHeight()
    {
        var ball = Load(1);
        var shoot = ball.GetComponent<PlyerShoot>();
        // A 500-pixel drag launches with gravity 1, and after 40 frames in all the ball has passed
        // up through the platforms above without being parented.
        Launch(500, 1);
        Assert.Equal(1, ball.GetComponent<Rigidbody2D>().gravityScale);
        Run(39);
        Assert.Null(ball.transform.parent);
        Assert.Equal(((int)(ball.transform.position.y + 1.213f)).ToString(), shoot.currentScore.text);
        // The gravity steps with height: 0.85 after 40 frames, 0.7 after 80 more, then back to
        // 0.85 once the best height exceeds the current one.
        Assert.Equal(0.85f, shoot.gravityScale, 3);
        Run(80);
        Assert.Equal(0.7f, shoot.gravityScale, 3);
        Run(60);
        Assert.True(int.Parse(shoot.maxScroe.text) > int.Parse(shoot.currentScore.text));
        Assert.Equal(0.85f, shoot.gravityScale, 3);
    }

    [Theory]
    [InlineData(0, "Hint0")]
    [InlineData(5.5f, "Hint1")]
    [InlineData(10.5f, "Hint2")]
    [InlineData(36.5f, "Hint5")]
    [InlineData(54.5f, "Hint6")]
    public void AfterClosePlayTheBestHeightShowsItsHint(float height, string hint)
    {
        var ball = Load(1);
        // After ClosePlay, the best height reached, y plus 1.213, decides which single hint shows.
        ball.GetComponent<PlyerShoot>().ClosePlay();
        ball.transform.position = new Vector3(3, height - 1.213f, 0);
        Run(1);
        Assert.Equal(hint, Hints());
    }

    [Fact]
    public void NoHintShowsAfterStartPlay()
    {
        var shoot = Load(1).GetComponent<PlyerShoot>();
        shoot.ClosePlay();
        // StartPlay after ClosePlay leaves every hint hidden.
        shoot.StartPlay();
        Run(1);
        Assert.Equal("", Hints());
    }

    [Theory]
    [InlineData(20, "Hint2,Hint3")]
    [InlineData(51, "Hint4,Hint5")]
    public void UinoticeShowsHintThreeOrFourByBestHeight(float best, string hints)
    {
        var ball = Load(1);
        // A first frame at the given height records it as the best before ClosePlay. The 20-wide
        // Uinotice trigger still covers the ball 3 to its side, and entering it shows the two
        // hints that this best selects.
        ball.transform.position = new Vector3(3, best - 1.213f, 0);
        Run(1);
        ball.GetComponent<PlyerShoot>().ClosePlay();
        ball.transform.position = Find("Uinotice").transform.position + new Vector3(3, 0, 0);
        Run(1);
        Assert.Equal(hints, Hints());
    }

    [Fact]
    public void SuccessShowsTheExitUIAndPlayAgainLoadsTheClimb()
    {
        var ball = Load(1);
        // Overlapping Success shows the exit UI. PlayAgain then reloads the climb, giving a new
        // Ball at the origin with the exit UI hidden again.
        ball.transform.position = Find("Success").transform.position;
        Run(1);
        Assert.True(Shown("ExitUI"));
        ball.GetComponent<PlyerShoot>().PlayAgain();
        Run(1);
        Assert.NotSame(ball, Find("Ball"));
        Near(Vector3.zero, Find("Ball").transform.position);
        Assert.False(Shown("ExitUI"));
    }

    [Fact]
    public void ClimbResumesWhereTheBallWas()
    {
        var ball = Load(1);
        Near(Vector3.zero, ball.transform.position);
        Assert.False(ball.GetComponent<PlyerShoot>().inSky);
        Launch(500, 30);
        var saved = ball.transform.position;
        // LoadScene is called directly rather than through Load, so saved values survive: the new
        // Ball starts where the old one was, still in the sky.
        SceneManager.LoadScene(1);
        Run(1);
        Near(saved, Find("Ball").transform.position);
        Assert.True(Find("Ball").GetComponent<PlyerShoot>().inSky);
    }

    [Fact]
    public void PointerFollowerStaysUnderTheMouse()
    {
        Load(1);
        // Screen (100, 200) lies 222 pixels left of and 370 below the centre, so it is -2.22 and
        // -3.7 units from the camera. The pointer sits at z 0, the camera's -10 plus 10.
        Input.mousePosition = new Vector3(100, 200, 0);
        Run(1);
        Near(Find("Main Camera").transform.position + new Vector3(-2.22f, -3.7f, 10), Find("Pointer").transform.position);
    }

    /// <summary>
    /// A marker interface and a Floor that carries it, used to test IsSameOrSubclassOf.
    /// </summary>
    interface IMarked
    {
    }

    class MarkedFloor : Floor, IMarked
    {
    }

    [Fact]
    public void IsSameOrSubclassOfHoldsForTheTypeASubclassAndAnImplementerOnly()
    {
        // The floor is made as a prefab so it stays out of the scene. Its own type, its base
        // MonoBehaviour and the interface all match; FloorTwo and a null component do not.
        var floor = new GameObject("Floor", true).AddComponent<MarkedFloor>();
        Assert.True(floor.IsSameOrSubclassOf<MarkedFloor>());
        Assert.True(floor.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.True(floor.IsSameOrSubclassOf<IMarked>());
        Assert.False(floor.IsSameOrSubclassOf<FloorTwo>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Floor>());
    }
}
