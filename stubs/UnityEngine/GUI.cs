// A plain stand-in for Unity's immediate-mode GUI: nothing is drawn; each control drawn in a frame
// is kept as one line, and the mouse works the controls. Not Unity's own code.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GUIStyleState
{
    public Texture2D background;
    public Color textColor;
}

public class GUIStyle
{
    public GUIStyleState normal = new GUIStyleState();
    public Font font;
    public int fontSize;
    public Vector2 contentOffset;
}

/// <summary>Rects are in GUI pixels from the top left, shifted by the open groups' corners.</summary>
public static class GUI
{
    /// <summary>The controls drawn in the last frame: kind, background or -, text, rect in screen pixels.</summary>
    public static readonly List<string> drawn = new List<string>();
    static readonly Stack<Vector2> groups = new Stack<Vector2>();
    static Vector2 corner;

    static bool Pointed(Rect r)
    {
        float x = Input.mousePosition.x - corner.x - r.x, y = Screen.height - Input.mousePosition.y - corner.y - r.y;
        return x >= 0 && x < r.width && y >= 0 && y < r.height;
    }

    static bool Draw(string kind, Rect r, string text, GUIStyle style)
    {
        drawn.Add(FormattableString.Invariant($"{kind} {style?.normal.background?.name ?? "-"} \"{text}\" ({r.x + corner.x:F0}, {r.y + corner.y:F0}, {r.width:F0}, {r.height:F0})"));
        return Pointed(r);
    }

    public static bool Button(Rect position, string text) => Button(position, text, null);
    public static bool Button(Rect position, string text, GUIStyle style) => Draw("Button", position, text, style) && Input.GetMouseButtonUp(0);
    public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text, style);
    public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text, style);

    /// <summary>While the button is held inside the rect, the value under the pointer, min at the left edge.</summary>
    public static float HorizontalSlider(Rect position, float value, float min, float max)
    {
        if (Pointed(position) && Input.GetMouseButton(0))
            value = min + (Input.mousePosition.x - corner.x - position.x) / position.width * (max - min);
        Draw("Slider", position, FormattableString.Invariant($"{value}"), null);
        return value;
    }

    public static void BeginGroup(Rect position)
    {
        groups.Push(corner);
        corner = new Vector2(corner.x + position.x, corner.y + position.y);
    }

    public static void EndGroup() => corner = groups.Pop();
}
