/*
 * Stand-in for SteamWorkshopWallpaper: a Workshop wallpaper item is a folder holding a picture;
 * Get loads the first PNG or JPG in it, or gives null when there is none.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class SteamWorkshopWallpaper
{
    public static Texture Get(string folderPath)
    {
        string file = Directory.GetFiles(folderPath).OrderBy(f => f, StringComparer.Ordinal)
            .FirstOrDefault(f => new[] { ".png", ".jpg", ".jpeg" }.Contains(Path.GetExtension(f).ToLowerInvariant()));
        Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
        return file != null && texture.LoadImage(File.ReadAllBytes(file)) ? texture : null;
    }
}
