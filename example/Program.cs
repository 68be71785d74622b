// The host's part: registers the two scenes by build index, loads scene 0 as a built game does, then
// reads one command a line from standard input (see the README) and plays frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.scenesInBuild = new Action[] { Scenes.Title, Scenes.Climb };
SceneManager.LoadScene(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Split drops repeated spaces, and the appended empty word makes a blank line give w[0] as "",
    // which matches no case and is skipped.
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
    switch (w[0])
    {
        case "mouse":
            Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
            break;
        case "press":
            // The word mouse stands for Mouse0; any other word is parsed as a KeyCode name, such
            // as A or D.
            Input.Press(w[1] == "mouse" ? KeyCode.Mouse0 : Enum.Parse<KeyCode>(w[1]));
            break;
        case "release":
            Input.Release(w[1] == "mouse" ? KeyCode.Mouse0 : Enum.Parse<KeyCode>(w[1]));
            break;
        case "run":
            for (int i = 0; i < int.Parse(w[1]); i++)
            {
                Engine.Frame();
            }
            // The state is printed once, after all the frames of the command have run.
            Show();
            break;
        case "call":
            // ToList fixes the components before any method runs, so a called method that loads a
            // scene or adds objects does not change what is being enumerated. GetMethod by name
            // finds only public methods, and components without one are passed over.
            foreach (var c in Engine.objects.Where(o => o.name == w[1]).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            {
                c.GetType().GetMethod(w[2])?.Invoke(c, null);
            }
            break;
    }
}

static void Show()
{
    Console.WriteLine($"time {Time.time:F2}");
    foreach (var o in Engine.objects.Where(o => o.activeSelf))
    {
        // Each component adds at most one part; components of other types add nothing.
        var parts = o.GetComponents<Component>().Select(c => c switch
        {
            Text t => $" text {t.text}",
            SpriteRenderer s => $" colour {s.color}",
            LineRenderer l => $" line {l.positions[0]} to {l.positions[1]}",
            AudioSource a => $" volume {a.volume} plays {a.plays}",
            Rigidbody2D r => $" velocity {r.velocity} gravity {r.gravityScale}",
            _ => ""
        });
        // The rotation is printed only when it differs from the zero-angle Euler rotation.
        var turn = o.transform.localRotation == Quaternion.Euler(Vector3.zero) ? "" : $" rotation {o.transform.localRotation}";
        Console.WriteLine($"  {o.name} {o.transform.position}{string.Concat(parts)}{turn}");
    }
}
