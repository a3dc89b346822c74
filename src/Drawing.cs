/*
 * Draws straight lines in immediate-mode GUI by stretching and rotating one shared 1×1 texture.
 * Each shorter overload fills in defaults: the current GUI content colour and a width of 1. Every
 * overload ends in the four-argument point version.
 */
using UnityEngine;
public class Drawing {

    public static Texture2D lineTex;

    public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
    public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1.0f); }
    public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
    /// <summary>
    /// The rect is used as a diagonal, from its corner (x, y) to the opposite corner (x + width, y
    /// + height).
    /// </summary>
    public static void DrawLine(Rect rect, Color color, float width) { DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) {
        Matrix4x4 matrix = GUI.matrix;
        if (!lineTex) { lineTex = new Texture2D(1, 1); }
        Color savedColor = GUI.color;
        
        GUI.color = color;
        
        // Vector3.Angle is unsigned (0–180), so the sign comes from the vertical order. A(0,0) to
        // B(10,10) gives 45; A(0,10) to B(10,0) gives −45.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        if (pointA.y > pointB.y) {
            angle = -angle;
        }
        if (width <= 0.0f) {
            width = 1.0f;
        }
        // Stretches the 1×1 texture to the line's length by its width, then turns it about pointA.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        // Restoring the saved matrix and colour keeps later GUI drawing unaffected.
        GUI.matrix = matrix;
        GUI.color = savedColor;
    }
}
