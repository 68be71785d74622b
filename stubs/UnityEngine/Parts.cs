// Stand-in for the Unity engine: camera, input, saved values, renderers, sound, UI text and scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// A fixed screen of 644 x 1140 pixels at 100 pixels per unit, origin bottom left, its centre on the camera; z is the distance in front of the camera.
public class Camera : Component
{
    public const float width = 644, height = 1140, pixelsPerUnit = 100;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var c = transform.position;
        return new Vector3((p.x - c.x) * pixelsPerUnit + width / 2, (p.y - c.y) * pixelsPerUnit + height / 2, p.z - c.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        var c = transform.position;
        return new Vector3((p.x - width / 2) / pixelsPerUnit + c.x, (p.y - height / 2) / pixelsPerUnit + c.y, p.z + c.z);
    }
}

public enum KeyCode
{
    A = 97,
    D = 100,
    Mouse0 = 323
}

// The host sets the pointer and presses or releases keys; Down and Up last one frame.
public static class Input
{
    public static Vector3 mousePosition;
    static Vector3 lastMouse;
    static readonly HashSet<KeyCode> held = new(), down = new(), up = new();

    public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
    public static bool GetKey(KeyCode key) => held.Contains(key);

    // "Mouse X" or "Mouse Y": the pointer's move over this frame, a tenth of its pixels.
    public static float GetAxis(string axisName) =>
        (axisName == "Mouse X" ? mousePosition.x - lastMouse.x : mousePosition.y - lastMouse.y) / 10;

    public static void Press(KeyCode key)
    {
        if (held.Add(key))
        {
            down.Add(key);
        }
    }

    public static void Release(KeyCode key)
    {
        if (held.Remove(key))
        {
            up.Add(key);
        }
    }

    internal static void EndFrame()
    {
        down.Clear();
        up.Clear();
        lastMouse = mousePosition;
    }
}

// Kept for the run; a missing key reads 0.
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> values = new();

    public static float GetFloat(string key) => values.GetValueOrDefault(key) as float? ?? 0;
    public static int GetInt(string key) => values.GetValueOrDefault(key) as int? ?? 0;
    public static void SetFloat(string key, float value) => values[key] = value;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1, 1);
}

public class LineRenderer : Component
{
    public readonly Vector3[] positions = new Vector3[2];

    public void SetPosition(int index, Vector3 position) => positions[index] = position;
}

// No sound is heard: plays counts the calls to Play.
public class AudioSource : Component
{
    public float volume = 1;
    public int plays;

    public void Play() => plays++;
}
