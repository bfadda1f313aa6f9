/*
 * Cycles a wall through a video, the user's wallpaper, subscribed Steam Workshop wallpapers and
 * built-in sprites, storing the chosen index on the WorkshopController. Index -1 means the video
 * and can only be reached when a VideoPlayer is assigned. Index 0 is the user wallpaper, 1 up to
 * the Workshop count are Workshop items, and the rest map to the sprite list. PresentWallpaper
 * draws still images into the video player's target texture, or into the fallback texture when
 * there is no player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using PCBS;

public class JALNOVEX_VideoWall_Interactable : MonoInteractable
{
    public List<Sprite> wallPapers = new List<Sprite>();
    public VideoPlayer videoPlayer;
    public RenderTexture fallbackTargetTexture;

    public const int DefaultWallpaperIndex = -1;
    int m_steamWallpaperCount = 0;
    int m_totalWallpaperCount = 0;

    RenderTexture m_targetTexture;

    public void Start()
    {
        // Counted once here, so the cycle length does not change while this object exists.
        m_steamWallpaperCount = Singleton<SteamWorkshopManager>.Instance.GetSubscribedItemPaths().Length;
        // With 2 Workshop items and 3 sprites the total is 6, covering indices 0 to 5; -1 is not
        // counted.
        m_totalWallpaperCount = 1 + m_steamWallpaperCount + wallPapers.Count;
        m_targetTexture = (videoPlayer != null) ? videoPlayer.targetTexture : fallbackTargetTexture;

        int storedWallpaperIndex = WorkshopController.Get().VideoWallWallpaperIndex;
        if (videoPlayer == null && storedWallpaperIndex == DefaultWallpaperIndex)
        {
            storedWallpaperIndex = 0;
            WorkshopController.Get().VideoWallWallpaperIndex = storedWallpaperIndex;
        }
        PresentWallpaper(storedWallpaperIndex);
    }

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();
        interaction.Add(new WorldInteraction(I2.Loc.ScriptLocalization.InWorldActions.JALNOVEX_VIDEO_WALL, WorldInteraction.Control.DEFAULT, () =>
        {
            int currentIndex = WorkshopController.Get().VideoWallWallpaperIndex;
            if (videoPlayer == null && currentIndex == DefaultWallpaperIndex)
            {
                currentIndex = 0;
            }
            // With a total of 6, index 5 steps to 6, which wraps to -1 when there is a video
            // player and to 0 when there is not.
            currentIndex++;
            if (currentIndex >= m_totalWallpaperCount)
            {
                currentIndex = (videoPlayer != null) ? DefaultWallpaperIndex : 0;
            }
            WorkshopController.Get().VideoWallWallpaperIndex = currentIndex;
            PresentWallpaper(currentIndex);
        }));
        return interaction;
    }

    public void PresentWallpaper(int desiredIndex)
    {
        // Out-of-range stored values are clamped; for example, 9 becomes 5 when the total is 6.
        desiredIndex = Mathf.Clamp(desiredIndex, (videoPlayer != null) ? DefaultWallpaperIndex : 0, m_totalWallpaperCount - 1);

        if (desiredIndex == DefaultWallpaperIndex)
        {
            videoPlayer.gameObject.SetActive(true);
            // The target texture is left untouched, because the video player renders into it.
            return;
        }

        if (videoPlayer != null)
        {
            videoPlayer.gameObject.SetActive(false);
        }

        Texture2D texture = new Texture2D(m_targetTexture.width, m_targetTexture.height, TextureFormat.ARGB32, false);
        if (desiredIndex == 0)
        {
            Texture2D wallpaper = UserWallPaper.Get();
            if (wallpaper != null)
            {
                Graphics.ConvertTexture(UserWallPaper.Get(), texture);
            }
            else
            {
                texture.Clear(new Color32(0, 0, 0, 1));
            }
        }
        else if (desiredIndex < m_steamWallpaperCount + 1)
        {
            var wallpaperPaths = Singleton<SteamWorkshopManager>.Instance.GetSubscribedItemPaths();
            var folderPath = wallpaperPaths[desiredIndex - 1];
            Graphics.ConvertTexture(SteamWorkshopWallpaper.Get(folderPath), texture);
        }
        else
        {
            // With 2 Workshop items, index 4 maps to sprite 1.
            Graphics.ConvertTexture(wallPapers[desiredIndex - (m_steamWallpaperCount + 1)].texture, texture); 
        }

        Graphics.CopyTexture(texture, 0, 0, m_targetTexture, 0, 0);
        Destroy(texture);
    }
}
