/*
 * Base class for seasonal decoration switches. A switch shows and hides sets of objects, swaps the
 * workshop cameras' light profiles and adds a custom music track. Only one decoration stays
 * active: turning one on raises a static event that turns off every other active switch before
 * this one applies its own profiles. Subclasses set m_id in Start before calling the base Start,
 * and build their prompt through BuildInteractionPrompt. Every change triggers a free-build
 * autosave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using PCBS;

public abstract class DecorationSwitch : MonoInteractable
{
    public DecorationID m_id
    {
        get;
        protected set;
    }

    /// <summary>
    /// Shared by all switches; each one subscribes in OnEnable and unsubscribes in OnDestroy.
    /// </summary>
    static event HideDecorationsAction HideActiveDecorations;

    delegate void HideDecorationsAction(DecorationID current);

    [SerializeField]
    private bool m_isActive;
    
    [SerializeField]
    private PostProcessingProfile m_lightsOnProfile;

    [SerializeField]
    private PostProcessingProfile m_lightsOffProfile;

    [SerializeField]
    private GameObject[] m_objectsToShow;

    [SerializeField]
    private GameObject[] m_objectsToHide;

    [SerializeField]
    private AudioClip m_customTune;

    string m_originalDecoPrompt;


    void OnEnable()
    {
        HideActiveDecorations -= HideCurrentActiveDecorations;
        HideActiveDecorations += HideCurrentActiveDecorations;
    }

    void Awake()
    {
        // Stays None until a subclass's Start assigns the real ID.
        m_id = DecorationID.None;
    }

    protected virtual void Start()
    {
        m_originalDecoPrompt = I2.Loc.ScriptLocalization.InWorldActions.CHANGE_DECORATION_DEFAULT;
        StartDecoration(m_isActive);
    }

    public void StartDecoration(bool active)
    {
        SetActiveObjects(active);

        // At start, an inactive switch neither resets profiles nor touches the music, so it cannot
        // undo another switch's active profiles.
        if (active)
        {
            ApplyPostProcessPF();
        }

        WorkshopController.Get().slsys.FreebuildAutoSave();
    }

    public void SetActive(bool active)
    {
        // Other switches are turned off first, so their profile reset runs before this switch
        // applies its own and does not overwrite it.
        if (HideActiveDecorations != null)
        {
            HideActiveDecorations(m_id);
        }

        SetActiveObjects(active);    
        // Applies this switch's pair when it is active, or restores the default pair when it is
        // turning off.
        ApplyPostProcessPF();
        WorkshopController.Get().slsys.FreebuildAutoSave();

        MusicManager mcMan = MusicManager.Get();
        if (mcMan)
        {
            if (active)
            {
                mcMan.AddTrack(m_customTune);
            }
            else
            {
                mcMan.RemoveTrack(m_customTune);
            }
        }
    }

    public void DisablePostProcessPF()
    {
        // FindObjectsOfTypeAll also returns inactive cameras, so their light components are
        // updated too.
        Camera[] cameras = Resources.FindObjectsOfTypeAll<Camera>();

        for (int i = 0; i < cameras.Length; i++)
        {
            if (cameras[i] != null)
            {
                PCBS.CheckWorkshopLights postFX = cameras[i].GetComponent<PCBS.CheckWorkshopLights>();
                if (postFX != null)
                {
                    postFX.ResetLightProfiles();
                }
            }
        }
    }

    void SetActiveObjects(bool active)
    {
	    m_isActive = active;
	    SetShowObjects(active);
	    SetHideObjects(!active);
    }

    void ApplyPostProcessPF()
    {
	    Camera[] cameras = Resources.FindObjectsOfTypeAll<Camera>();

	    for (int i = 0; i < cameras.Length; i++)
	    {
		    if (cameras[i] != null)
		    {
			    PCBS.CheckWorkshopLights postFX = cameras[i].GetComponent<PCBS.CheckWorkshopLights>();
			    if (postFX != null)
			    {
				    if (m_isActive)
				    {
					    postFX.ApplyLightProfiles(m_lightsOnProfile, m_lightsOffProfile);
				    }
				    else
				    {
					    postFX.ResetLightProfiles();
				    }
			    }
		    }
	    }
    }

    void SetShowObjects(bool active)
    {
	    for (int i = 0; i < m_objectsToShow.Length; ++i)
	    {
		    if (m_objectsToShow[i] != null)
		    {
			    m_objectsToShow[i].SetActive(active);
		    }
	    }
    }

    void SetHideObjects(bool active)
    {
	    for (int i = 0; i < m_objectsToHide.Length; ++i)
	    {
		    if (m_objectsToHide[i] != null)
		    {
			    m_objectsToHide[i].SetActive(active);
		    }
	    }
    }

    void HideCurrentActiveDecorations(DecorationID current)
    {
        // Skips the switch that raised the event, which is identified by its ID.
        if (m_isActive && m_id != current)
        {
            SetActive(false);
        }
    }

    protected List<WorldInteraction> BuildInteractionPrompt(string prompt)
    {
        List<WorldInteraction> interaction = new List<WorldInteraction>();

        if (m_isActive)
        {
            // When this switch is active, the prompt offers the default decoration instead, since
            // clicking turns this one off.
            prompt = m_originalDecoPrompt;
        }

        interaction.Add(new WorldInteraction(prompt, WorldInteraction.Control.DEFAULT, () =>
        {
            OnClickSwitch();
        }));

        return interaction;
    }

    void OnClickSwitch()
    {
        SetActive(!m_isActive);
    }

    public bool IsDecorationActive()
    {
        return m_isActive;
    }

    void OnDestroy()
    {
        HideActiveDecorations -= HideCurrentActiveDecorations;
    }
}
