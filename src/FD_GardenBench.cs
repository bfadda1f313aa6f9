/*
 * Offers a relax view from a bench when the player's hands are free. It blends the day-night cycle
 * toward a set time of day, enables extra objects and plays music. The interaction sets a blend
 * target of 1 and enters a lookout state; that state's exit callback fades the music and sets the
 * target back to 0. Update moves the blend toward the target at a constant rate and applies it to
 * the time of day.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class FD_GardenBench : MonoInteractable
{
    [SerializeField]
    private LookoutSettings m_lookoutSettings;

    [SerializeField]
    private string m_interactionPrompt;

    [SerializeField]
    private DayNightCycle m_dayNightCycle;

    [SerializeField]
    [FormerlySerializedAs("m_relaxModeTimeOfDay")]
    private float m_timeOfDay;

    [SerializeField]
    private float m_transitionDuration;

    [SerializeField]
    private List<GameObject> m_extras;

    /// <summary>
    /// Captured once in Start and used as the starting point of the blend.
    /// </summary>
    private float m_normalTimeOfDay;

    private float m_transitionLambda;
    /// <summary>
    /// A negative value means no blend is running.
    /// </summary>
    private float m_transitionLambdaTarget;

    public override List<WorldInteraction> GetInteractions()
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();

        if (WorkshopController.Get().AreHandsFree())
        {
            interaction.Add(new WorldInteraction(I2.Loc.LocalizationManager.GetTermTranslation(m_interactionPrompt), WorldInteraction.Control.DEFAULT, () =>
            {
                SoundPlayer soundPlayer = SoundPlayer.Get();

                m_transitionLambdaTarget = 1.0f;
                SetExtrasEnabled(true);

                AudioSource music = soundPlayer.Play2DSound(soundPlayer.m_FD_relaxModeMusic);

                GameController.Get().SetCurrentState(new LookoutState(m_lookoutSettings, () =>
                {
                    if (music != null)
                    {
                        soundPlayer.StopSoundWithFadeOut(music.transform, 5.0f);
                    }

                    m_transitionLambdaTarget = 0.0f;
                    SetExtrasEnabled(false);
                }));
            }));
        }

        return interaction;
    }

    public void Start()
    {
        m_normalTimeOfDay = m_dayNightCycle.TimeOfDay;

        m_transitionLambda = 0.0f;
        m_transitionLambdaTarget = -1.0f;
    }

    public void Update()
    {
        if (m_transitionLambdaTarget >= 0.0f)
        {
            // A near-zero duration uses a very large speed, so the blend finishes in one frame
            // instead of dividing by zero.
            float speed = Mathf.Approximately(m_transitionDuration, 0.0f) ? 10000.0f : 1.0f / m_transitionDuration;

            float delta = m_transitionLambdaTarget - m_transitionLambda;
            float advance = Mathf.Sign(delta) * speed * Time.deltaTime;

            // With a 2-second duration and 0.1-second frames, each step adds 0.05, so going from 0
            // to 1 takes 20 frames. The last step snaps exactly to the target and stops the blend.
            if (Mathf.Abs(advance) < Mathf.Abs(delta))
            {
                m_transitionLambda += advance;
            }
            else
            {
                m_transitionLambda += delta;
                m_transitionLambdaTarget = -1.0f;
            }

            ApplyTransitionFX(m_transitionLambda);
        }
    }

    private void ApplyTransitionFX(float transitionLambda)
    {
        m_dayNightCycle.TimeOfDay = Mathf.Lerp(m_normalTimeOfDay, m_timeOfDay, transitionLambda);
    }

    private void SetExtrasEnabled(bool enabled)
    {
        foreach (var item in m_extras)
        {
            item.SetActive(enabled);
        }
    }
}
