/*
 * Small engine helpers: a ray-sphere test and extension methods for vectors, rects, UI objects and
 * textures.
 */
using System;
using UnityEngine;

public static class UnityExt
{
    public static bool TestSphere(Ray ray, Vector3 centre, float radius)
    {
        Vector3 dir = ray.direction.normalized;
        float along = Math.Max(0f, Vector3.Dot(centre - ray.origin, dir));
        return (ray.origin + dir * along - centre).sqrMagnitude <= radius * radius;
    }

    public static Vector2 WithX(this Vector2 v, float x)
    {
        return new Vector2(x, v.y);
    }

    public static Vector2 WithY(this Vector2 v, float y)
    {
        return new Vector2(v.x, y);
    }

    public static RectTransform rectTransform(this GameObject go)
    {
        return go.transform as RectTransform;
    }

    // The point at normalised (x, y) inside the rect: (0, 0.5) is the middle of its left edge.
    public static Vector2 GetPos(this Rect rect, float x, float y)
    {
        return new Vector2(rect.x + rect.width * x, rect.y + rect.height * y);
    }

    public static void Clear(this Texture2D texture, Color32 colour)
    {
        Color[] pixels = new Color[texture.width * texture.height];
        for (int i = 0; i < pixels.Length; i++)
        {
            pixels[i] = colour;
        }
        texture.SetPixels(pixels);
        texture.Apply();
    }
}
