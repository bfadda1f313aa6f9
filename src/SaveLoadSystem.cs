/*
 * Writes saves into the save folder and lists them. A save file holds a header line (SaveHeader)
 * and then the workshop's state: the active decorations and the video wall's picture. Free build
 * keeps one autosave, rewritten whenever the workshop changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class SaveLoadSystem
{
    public class SaveGameInfo
    {
        public SaveHeader m_header;
        public string m_path;
    }

    // The save folder: PCBS_SAVE_DIR when set, else Saves beside the program.
    public static string s_folder = Environment.GetEnvironmentVariable("PCBS_SAVE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Saves");
    public const string c_freebuildAutoSave = "FreeBuildAutoSave";
    static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

    public static IEnumerable<SaveGameInfo> GetSaveGames()
    {
        if (!Directory.Exists(s_folder))
        {
            return new SaveGameInfo[0];
        }
        return Directory.GetFiles(s_folder, "*.sav").OrderBy(p => p).Select(p => new SaveGameInfo
        {
            m_header = JsonSerializer.Deserialize<SaveHeader>(File.ReadLines(p).First(), s_json),
            m_path = p
        }).ToList();
    }

    public void FreebuildAutoSave()
    {
        if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
        {
            Save(c_freebuildAutoSave, GameMode.FREEBUILD);
        }
    }

    public static void Save(string name, GameMode mode)
    {
        WorkshopController workshop = WorkshopController.Get();
        var body = new
        {
            decorations = Resources.FindObjectsOfTypeAll<DecorationSwitch>().Where(d => d.IsDecorationActive()).Select(d => d.m_id.ToString()).ToArray(),
            videoWall = workshop ? workshop.VideoWallWallpaperIndex : JALNOVEX_VideoWall_Interactable.DefaultWallpaperIndex
        };
        SaveHeader header = new SaveHeader { m_name = name, m_gameMode = mode, m_time = DateTime.Now };
        Directory.CreateDirectory(s_folder);
        File.WriteAllText(Path.Combine(s_folder, name + ".sav"), JsonSerializer.Serialize(header, s_json) + "\n" + JsonSerializer.Serialize(body) + "\n");
    }
}
