/*
 * Displays one tutorial message page by page from the localization terms Tutorial/<message>_TITLE
 * and Tutorial/<message>_1, _2 and so on, stopping at the first missing page number. Init resets
 * to page 0. Dismiss moves to the next page; when none exists it marks the message as seen in the
 * active story, tells the manager to clear it and returns to the previous game state. Page text
 * may carry input tags, which become numbered placeholders matched by input icons inserted into
 * the body.
 */
using PCBS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System.Text.RegularExpressions;
using ElraTor;

namespace ElraTor
{
    public class OnboardingUI : MonoBehaviour
    {
        public Text m_title;
        public Text m_body;

        OnboardingManager.OnboardingMessages m_messageID = OnboardingManager.OnboardingMessages.NOT_SET;

        private string m_baseLookUp;

        private int m_currPage = 0;

        private OnboardingManager m_owner = null;

        private GameObject m_inputIconsRoot = null;

        public void Init(OnboardingManager _owner, OnboardingManager.OnboardingMessages _messageID)
        {
            m_messageID = _messageID;
            m_owner = _owner;

            string root = "Tutorial/";
            m_baseLookUp = root + _messageID.ToString();
            m_title.text = (m_baseLookUp + "_TITLE").Localized();

            m_currPage = 0;
            ShowPage(m_currPage);
        }

        public void OnEnable()
        {
            // We Dope Force it here to update
            ShowPage(m_currPage);

            // Plus this for luck if it wasn't in time
            StartCoroutine(CoShowPageAfterAFrame(m_currPage));
        }

        /// <summary>
        /// Redraws the page index passed at call time once the frame has ended.
        /// </summary>
        public IEnumerator CoShowPageAfterAFrame(int _pageIndex)
        {
            yield return new WaitForEndOfFrame();
            ShowPage(_pageIndex);
        }

        private bool ShowPage(int _index)
        {
            // The index is zero-based but terms are one-based, so index 0 reads _1. A missing term
            // empties the body and returns false, which Dismiss treats as the end.
            string lookup = m_baseLookUp + "_" + (_index + 1);
            string t;
            if (!I2.Loc.LocalizationManager.TryGetTermTranslation(lookup, out t))
            {
                m_body.text = string.Empty;            
                return false;
            }

            List<InputBase> inputsFound;
            t = ReplaceInputTags(lookup.Localized(), out inputsFound);

            // Destroy any old icon element that we made
            if (m_inputIconsRoot != null)
            {
                GameObject.Destroy(m_inputIconsRoot);
                m_inputIconsRoot = null;
            }

            // Build build build, inserty insert so easy
            if (inputsFound.Count > 0)
            {
                GameObject[] inputIconList = new GameObject[inputsFound.Count];
                for (int i = 0; i < inputsFound.Count; ++i)
                {
                    // Icons are built in placeholder order, so inputIconList[i] belongs to [i] in
                    // the text.
                    inputIconList[i] = CommonUI.inputIcon.CreateForCurrent(inputsFound[i], transform);
                }

                // TextGraphicInsert returns the root of the inserted graphics, which is kept so
                // the next page can destroy it.
                m_inputIconsRoot = TextGraphicInsert.Set(m_body, t, false, inputIconList);
            }
            else
            {
                m_body.text = t;
            }

            return true;
        }

        public void Dismiss()
        {
            ++m_currPage;

            if (!ShowPage(m_currPage))
            {
                if (GameController.IsEsportsDLC())
                {
                    // Esports dlc
                    EsportsStoryDLC dlc = SceneOnlySingleton<EsportsStoryDLC>.Instance;
                    dlc.Progression.SetOnboardingMessage(m_messageID);
                }
                else
                {
                    // Assuming ITSupport
                    ITSupportStoryDLC dlc = SceneOnlySingleton<ITSupportStoryDLC>.Instance;
                    dlc.Progression.GetOnboardingData().SetOnboardingMessage(m_messageID);


                    // Finishing the customisation-complete tutorial also calls
                    // ForceShowCustomisationEmail.
                    if (m_messageID == OnboardingManager.OnboardingMessages.TUTORIAL_DLC2_POPUP_CUSTOMISATION_COMPLETE)
                    {
                        // Trigger email if needed
                        ITSupportMothershipCustomisationState.ForceShowCustomisationEmail();
                    }
                }


                // Cleared before the state is left, so the manager's Tick can show the next queued
                // message once a permitted state returns.
                m_owner.ClearCurrentMessage();
                GameController.Get().GoToPreviousState();
            }
        }

        /// <summary>
        /// A tag matches when its name equals an input's uiNameLoc, and the first match wins. For
        /// example, "Press &lt;input=A&gt; then &lt;input=B&gt;" with both names known becomes
        /// "Press [0] then [1]" with inputs A then B. An unknown name becomes &lt;UNKNOWN INPUT&gt;
        /// and adds no icon.
        /// </summary>
        private string ReplaceInputTags(string originalText, out List<InputBase> inputsFound)
        {
            List<InputBase> inputsInString = new List<InputBase>();

            // Define pattern for tag matching
            string pattern = @"<input=([^>]*)>";

            string result = Regex.Replace(originalText, pattern, 
                (Match match) =>
                {
                    // Decide replacement
                    string replacement = null;
                    foreach (InputBase input in PCBSInput.m_inputs)
                    {
                        if (input.uiNameLoc == match.Groups[1].Value)
                        {
                            replacement = string.Format("[{0}]", inputsInString.Count);
                            inputsInString.Add(input);
                            break;
                        }
                    }

                    if (replacement == null)
                    {
                        replacement = "<UNKNOWN INPUT>";
                    }

                    return replacement;
                }, 
                RegexOptions.Multiline);            
        
            inputsFound = inputsInString;

            return result;
        }
    }
}
