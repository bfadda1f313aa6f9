/*
 * Starts a movie view from a couch when the player's hands are free. Gameplay music is muted, the
 * video object is enabled, and the player's first audio output source is registered with the
 * SoundPlayer. The lookout state's exit callback reverses this: it unregisters the source before
 * disabling the video, then restores the music volume to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class FD_ProjectorCouch : MonoInteractable
{
    [SerializeField]
    private LookoutSettings m_lookoutSettings;

    [SerializeField]
    private string m_interactionPrompt;

    [SerializeField]
    private VideoPlayer m_videoPlayer;

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();

        if (WorkshopController.Get().AreHandsFree())
        {
            interaction.Add(new WorldInteraction(I2.Loc.LocalizationManager.GetTermTranslation(m_interactionPrompt), WorldInteraction.Control.DEFAULT, () =>
            {
                // Music handling is skipped when there is no MusicManager.
                if (MusicManager.Get() != null)
                {
                    MusicManager.Get().SetGameplayVolume(0.0f);
                }

                PlayVideo();

                GameController.Get().SetCurrentState(new LookoutState(m_lookoutSettings, () => 
                {
                    StopVideo();

                    if (MusicManager.Get() != null)
                    {
                        MusicManager.Get().SetGameplayVolume(1.0f);
                    }
                }));
            }));
        }

        return interaction;
    }

    private void PlayVideo()
    {
        m_videoPlayer.gameObject.SetActive(true);

        // Only audio track 0 is read, and the same source is untracked on exit.
        AudioSource source = m_videoPlayer.GetTargetAudioSource(0);
        SoundPlayer.Get().TrackExternalSound(source, source.transform);
    }

    private void StopVideo()
    {
        AudioSource source = m_videoPlayer.GetTargetAudioSource(0);
        SoundPlayer.Get().UntrackExternalSound(source, source.transform);

        m_videoPlayer.gameObject.SetActive(false);
    }
}
