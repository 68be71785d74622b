// Stand-in for the Unity engine: UI text, scenes by build index, and the Events namespace.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's scenes by build index: each one builds its objects.
        public static Action[] scenesInBuild = new Action[0];

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            scenesInBuild[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
