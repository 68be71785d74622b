// The host's part: the game's two scenes, built in code as the editor's scene files would hold them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Scene 0: the start button and a ball that bounces up endless platforms.
    public static void Title()
    {
        new GameObject("Start").AddComponent<BgEvents>();
        // The ball starts 1.213 below the camera, which MainCamera(0) places at y 0; the tests
        // measure height as y plus 1.213, so the start reads 0.
        var up = Ball(-1.213f).AddComponent<PlayerUp>();
        up.gameObject.AddComponent<SpriteRenderer>();
        up.rightSpeed = up.leftSpeed = 3;
        (up.currentScore, up.maxScroe) = (Label("Score"), Label("Best"));
        // The ground at y -2 is the FloorMap's first top floor; the tests find the copies stacked
        // 2.5 apart above it, the first at -0.5.
        var ground = Platform("Ground", 0, -2, 6.44f);
        ground.AddComponent<Floor>();
        Platform("Breaking", 0, 1, 1.2f).AddComponent<FloorThree>();
        var map = new GameObject("FloorMap").AddComponent<FloorMap>();
        map.topFloor = ground;
        // The three prefabs are built with prefab set, so they stay out of Engine.objects and
        // their components get no Start or Update; only copies made by Instantiate join the scene.
        map.floorPerfab = new[] { Platform("Floor", 0, 0, 1.2f, true), Platform("FloorTwo", 0, 0, 1.2f, true), Platform("FloorThree", 0, 0, 1.2f, true) };
        map.floorPerfab[0].AddComponent<Floor>();
        map.floorPerfab[1].AddComponent<FloorTwo>().speed = 1;
        map.floorPerfab[2].AddComponent<FloorThree>();
        // Physics2D pairs two boxes only when one of them has a Rigidbody2D, so this trigger needs
        // a body of its own to meet the platforms, which have none; gravityScale 0 keeps it from
        // falling.
        var bottom = Make("Destroyer", 0, -6.5f, 20, 1);
        bottom.GetComponent<BoxCollider2D>().isTrigger = true;
        bottom.AddComponent<Rigidbody2D>().gravityScale = 0;
        bottom.AddComponent<FloorDestroyTrriger>();
        // SetParent keeps the world position, so the trigger stays 6.5 below the camera and moves
        // with it.
        bottom.transform.SetParent(MainCamera(0));
    }

    // Scene 1: the climb, launched by dragging back from the ball and letting go.
    public static void Climb()
    {
        var ball = Ball(0);
        ball.AddComponent<AudioSource>();
        var shoot = ball.AddComponent<PlyerShoot>();
        var line = new GameObject("Line");
        line.AddComponent<LineRenderer>();
        line.transform.SetParent(ball.transform);
        var model = new GameObject("Model");
        model.transform.SetParent(ball.transform);
        shoot.tes = model.AddComponent<Test>();
        (shoot.currentScore, shoot.maxScroe) = (Label("Score"), Label("Best"));
        // The seven hints, Hint0 to Hint6, and the exit UI start inactive, so their components are
        // not updated and the host does not print them until they are shown.
        shoot.textAni = Enumerable.Range(0, 7).Select(i => Hidden("Hint" + i)).ToArray();
        shoot.exitUI = Hidden("ExitUI");
        new GameObject("Pointer").AddComponent<Line>();
        MainCamera(0);
        // The ground's top edge is at -0.5, level with the bottom of the ball at y 0.
        Platform("Ground", 0, -0.65f, 6.44f);
        Platform("Moving", 0, 3, 2.5f).AddComponent<FloorTwo>().speed = 1;
        foreach (var y in new[] { 7, 12, 19, 26 })
        {
            // Even heights go right and odd ones left: 7 and 19 at -1.6, 12 and 26 at 1.6.
            Platform("Ledge" + y, y % 2 == 0 ? 1.6f : -1.6f, y, 1.5f);
        }
        Platform("Top", 0, 33, 3);
        // Neither trigger has a body, so each pairs only with boxes that have one, such as the
        // ball.
        Make("Uinotice", 0, 17, 20, 0.5f).GetComponent<BoxCollider2D>().isTrigger = true;
        Make("Success", 0, 37, 20, 0.5f).GetComponent<BoxCollider2D>().isTrigger = true;
    }

    static GameObject Make(string name, float x, float y, float width, float height, bool prefab = false)
    {
        var go = new GameObject(name, prefab);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static GameObject Platform(string name, float x, float y, float width, bool prefab = false)
    {
        // Every platform is 0.3 high and tagged Floor.
        var go = Make(name, x, y, width, 0.3f, prefab);
        go.tag = "Floor";
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Ball(float y)
    {
        var ball = Make("Ball", 0, y, 1, 1);
        ball.tag = "Player";
        ball.AddComponent<Rigidbody2D>();
        return ball;
    }

    static Transform MainCamera(float y)
    {
        // The MainCamera tag is what lets Camera.main find this object.
        var eye = new GameObject("Main Camera") { tag = "MainCamera" };
        eye.transform.position = new Vector3(0, y, -10);
        eye.AddComponent<Camera>();
        eye.AddComponent<PlayerCamera>();
        return eye.transform;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
