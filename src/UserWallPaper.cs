/*
 * The player's own wallpaper picture: the image file that s_path names (by default the
 * USER_WALLPAPER environment variable; none when unset), loaded once per path. Get() is null when
 * the player has none.
 */
using System;
using System.IO;
using UnityEngine;

public static class UserWallPaper
{
    public static string s_path = Environment.GetEnvironmentVariable("USER_WALLPAPER");
    static string s_loadedPath;
    static Texture2D s_texture;

    public static Texture2D Get()
    {
        if (string.IsNullOrEmpty(s_path) || !File.Exists(s_path))
        {
            return null;
        }
        if (s_loadedPath != s_path || !s_texture)
        {
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            s_texture = texture.LoadImage(File.ReadAllBytes(s_path)) ? texture : null;
            s_loadedPath = s_path;
        }
        return s_texture;
    }
}
