/*
 * Keeps the on-screen button prompts for the phone or tablet, end-phase and customisation actions
 * matching the active input device. RefreshKeyDisplay destroys the icons it built last time and
 * picks keyboard or joypad scale, spacing and root X position. It then asks CommonUI.inputIcon to
 * build fresh icons under each root. It runs at Start, whenever a control is redefined, and from
 * Update when the input mode changes. Update also sets, each frame, whether the end-phase or
 * customisation root is visible from the current story mode and game state.
 */
using I2.Loc;
using PCBS;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class EndPhaseButtonPrompt : MonoBehaviour
    {
        /// <summary>
        /// Whole prompt panel; only its anchored X is moved, to m_keyboardRootX or m_joypadRootX.
        /// </summary>
        [SerializeField]
        RectTransform m_rootTransform = null;

        [SerializeField]
        GameObject m_endPhaseButtonRoot;
        [SerializeField]
        float m_keyboardRootX = 500.0f;
        [SerializeField]
        float m_joypadRootX = 700.0f;
        [SerializeField]
        HorizontalLayoutGroup m_endPhaseLayoutGroup;
        /// <summary>
        /// Icon built under m_endPhaseButtonRoot by the last refresh, kept so the next refresh can
        /// destroy it before making a new one.
        /// </summary>
        GameObject m_endPhasePrompt;
        [SerializeField]
        Text m_endPhaseText;

        [SerializeField]
        GameObject m_usePhoneButtonRoot;
        [SerializeField]
        HorizontalLayoutGroup m_usePhoneLayoutGroup;
        GameObject m_usePhonePrompt;
        [SerializeField]
        float m_keyboardButtonScale = 3.0f;
        [SerializeField]
        float m_joypadButtonScale = 4.0f;
        [SerializeField]
        float m_keyboardButtonLayoutSpacing = 75.0f;
        [SerializeField]
        float m_joypadButtonLayoutSpacing;

        [Header("IT Support")]
        [SerializeField]
        GameObject m_toggleCustomiseRoot;
        [SerializeField]
        HorizontalLayoutGroup m_toggleCustomiseLayoutGroup;
        GameObject m_toggleCustomisePrompt;
        /// <summary>
        /// Input mode recorded by Update; a mismatch with PCBSInput.m_inputMode triggers one
        /// rebuild of the icons.
        /// </summary>
        PCBSInput.Mode m_currMode;


        public void Start()
        {
            RefreshKeyDisplay();
            // Subscribed after the first refresh; the matching unsubscribe is in OnDestroy, so a
            // destroyed prompt is no longer refreshed.
            PCBSInput.m_onControlRedefineAction += RefreshKeyDisplay;
        }

        public void RefreshKeyDisplay()
        {
            InputIcon inputIcon = CommonUI.inputIcon;

            // With no icon builder available nothing is destroyed or rebuilt, so the old icons
            // stay until a later call.
            if (inputIcon == null) { return; }

            // Refresh icons
            if (m_usePhonePrompt != null) 
            {
                // Old icons go first so repeated refreshes never stack duplicate icons in the
                // layout groups.
                GameObject.Destroy(m_usePhonePrompt);
                m_usePhonePrompt = null; 
            }
            if (m_endPhasePrompt != null) 
            {
                GameObject.Destroy(m_endPhasePrompt);
                m_endPhasePrompt = null; 
            }
            if (m_toggleCustomisePrompt != null) 
            {
                GameObject.Destroy(m_toggleCustomisePrompt);
                m_toggleCustomisePrompt = null;
            }

            // Keyboard values are the default for every mode other than JOYSTICK; with the
            // serialized defaults that is scale 3, spacing 75 and root X 500.
            float buttonScale = m_keyboardButtonScale;
            float buttonLayoutSpacing = m_keyboardButtonLayoutSpacing;
            float rootX = m_keyboardRootX;

            if (PCBSInput.m_inputMode == PCBSInput.Mode.JOYSTICK)
            {
                // DLC1
                buttonScale = m_joypadButtonScale;
                buttonLayoutSpacing = m_joypadButtonLayoutSpacing;
                rootX = m_joypadRootX;
            }

            Vector2 rootAnchorPos = m_rootTransform.anchoredPosition;
            rootAnchorPos.x = rootX;
            m_rootTransform.anchoredPosition = rootAnchorPos;

            // Use phone prompts
            InputBase inputActionUsePhone = PCBSInput.m_dlcUsePhone;
            // The IT Support story reuses the phone root for its tablet action.
            if (GameController.IsITSupportDLC())
            {
                // DLC2
                inputActionUsePhone = PCBSInput.m_dlc2UseTablet;
            }

            m_usePhonePrompt = inputIcon.CreateForCurrent(inputActionUsePhone, m_usePhoneButtonRoot.transform);
            if (m_usePhonePrompt != null)
            {
                // SetAsFirstSibling puts the icon before the label in the horizontal layout, so it
                // sits left of the text.
                m_usePhonePrompt.transform.SetAsFirstSibling();
                m_usePhonePrompt.transform.localScale = Vector3.one * buttonScale;
                m_usePhoneLayoutGroup.spacing = buttonLayoutSpacing;
            }

            // Close Phase prompts
            if (m_endPhaseButtonRoot != null)
            {
                // The end-phase and customisation roots are optional and skipped when unassigned;
                // the phone root is always used.
                m_endPhasePrompt = inputIcon.CreateForCurrent(PCBSInput.m_dlcEndPhase, m_endPhaseButtonRoot.transform);
                m_endPhasePrompt.transform.SetAsFirstSibling();
                m_endPhasePrompt.transform.localScale = Vector3.one * buttonScale;
                m_endPhaseLayoutGroup.spacing = buttonLayoutSpacing;
            }


            // Customisation button prompts
            if (m_toggleCustomiseRoot != null)
            {
                m_toggleCustomisePrompt = inputIcon.CreateForCurrent(PCBSInput.m_dlc2ToggleCustomisation, m_toggleCustomiseRoot.transform);
                m_toggleCustomisePrompt.transform.SetAsFirstSibling();
                m_toggleCustomisePrompt.transform.localScale = Vector3.one * buttonScale;
                m_toggleCustomiseLayoutGroup.spacing = buttonLayoutSpacing;
            }
        }

        public void Update()
        {
            if (GameController.IsEsportsDLC())
            {
                // Esports
                EsportsStoryDLC dlc = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                bool showEndPhase = false;

                // The end-phase prompt appears only in the arena scene: outside the arena state it
                // ends the phase, inside it ends the day unless the team must be changed first.
                if (dlc.IsCurrentSceneTheArena())
                {
                    if (GameController.instance.GetCurrentGameState() != PCBS.GameState.DLC_ArenaState)
                    {
                        showEndPhase = true;
                        m_endPhaseText.text = "UI/PROMPT_END_PHASE".Localized();
                    }
                    else
                    {
                        if (!dlc.NeedToChangeTeam())
                        {
                            showEndPhase = true;
                            m_endPhaseText.text = "UI/PROMPT_END_DAY".Localized();
                        }
                    }
                }

                // Written every frame, so visibility follows state changes without any other code
                // toggling it.
                m_endPhaseButtonRoot.SetActive(showEndPhase);
            }
            else if (GameController.IsITSupportDLC())
            {
                // IT SUPPORT
                ITSupportStoryDLC dlc = SceneOnlySingleton<ITSupportStoryDLC>.Instance;

                // Customisation prompt visibility follows the IT Support UI's permission every
                // frame.
                bool showCustomisation = dlc.UI.AllowedToSeeCustomisation();
                m_toggleCustomiseRoot.SetActive(showCustomisation);
            }

            // Comparing against the stored mode rebuilds the icons once per switch rather than
            // every frame.
            if (PCBSInput.m_inputMode != m_currMode)
            {
                m_currMode = PCBSInput.m_inputMode;
                RefreshKeyDisplay();
            }
        }

        private void OnDestroy()
        {
            PCBSInput.m_onControlRedefineAction -= RefreshKeyDisplay;
        }
    }
}
