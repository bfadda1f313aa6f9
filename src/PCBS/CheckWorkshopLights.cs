/*
 * Sets the profile on this object's PostProcessingBehaviour to a lights-on or lights-off profile,
 * following the game controller's light state. It refreshes on enable and on every light-switch
 * click event. Other scripts can swap the current pair with ApplyLightProfiles or restore the
 * inspector pair with ResetLightProfiles, and both reapply at once. Awake fills the current pair
 * before the first refresh in OnEnable.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

namespace PCBS
{
	public class CheckWorkshopLights : MonoBehaviour
	{
		public PostProcessingProfile m_fxProfileLightsOn;
		public PostProcessingProfile m_fxProfileLightsOff;
		private PostProcessingProfile m_currentLightsOnPF;
		private PostProcessingProfile m_currentLightsOffPF;
		private PostProcessingBehaviour m_postpro;
		private GameController m_gameCtrl;

		void OnEnable()
		{
			LightSwitch.OnClickedLightSwitch += OnClickedLightSwitch;

			if (m_gameCtrl == null)
			{
				m_gameCtrl = GameController.Get();
			}

			if (m_postpro == null)
			{
				m_postpro = GetComponent<PostProcessingBehaviour>();
			}

			OnClickedLightSwitch();
		}

		void Awake()
		{
			if (m_currentLightsOnPF == null)
			{
				m_currentLightsOnPF = m_fxProfileLightsOn;
			}

			if (m_currentLightsOffPF == null)
			{
				m_currentLightsOffPF = m_fxProfileLightsOff;
			}
		}

		void OnDisable()
		{
			LightSwitch.OnClickedLightSwitch -= OnClickedLightSwitch;
		}

		void OnClickedLightSwitch()
		{
			UpdateLights();
		}

		public void UpdateLights()
		{
			// Needs the inspector pair as well as the cached references; if any of them is
			// missing, the profile is left unchanged.
			if (m_gameCtrl != null && m_postpro != null && m_fxProfileLightsOn != null && m_fxProfileLightsOff != null)
			{
				m_postpro.profile = !m_gameCtrl.IsLightsOn ? m_currentLightsOffPF : m_currentLightsOnPF;
			}
		}

		public void ApplyLightProfiles(PostProcessingProfile lightsOn, PostProcessingProfile lightsOff)
		{
			SetLightsOn(lightsOn);
			SetLightsOff(lightsOff);
			UpdateLights();
		}

		public void ResetLightProfiles()
		{
			ApplyLightProfiles(m_fxProfileLightsOn, m_fxProfileLightsOff);
		}

		void SetLightsOn(PostProcessingProfile lightsOn)
		{
			// A null or destroyed profile is skipped, so the previous current profile stays in
			// use.
			if (lightsOn)
			{
				m_currentLightsOnPF = lightsOn;
			}
		}

		void SetLightsOff(PostProcessingProfile lightsOff)
		{
			if (lightsOff)
			{
				m_currentLightsOffPF = lightsOff;
			}
		}
	}
}
