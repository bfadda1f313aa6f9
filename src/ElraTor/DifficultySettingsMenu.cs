/*
 * Shows the esports easy-mode options, and each toggle writes its flag into the cached
 * EasyModeSettings. Each DifficultySettingsEntry fills its title and description from keys built
 * on a base ID and shows one flag. The menu wires the toggles in Awake and loads current values in
 * OnEnable. Each frame it refreshes the ever-enabled line and whether the budget toggle may
 * change. Continue or Exit either closes the menu or, on a first new game, shows a final pop-up
 * whose confirmation closes twice; every close also runs CheckForNoCheatsUsed.
 */
using PCBS;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;


namespace ElraTor
{
    public class DifficultySettingsEntry : MonoBehaviour
    {
        public Toggle m_toggle;
        [SerializeField]
        Text m_title;
        [SerializeField]
        Text m_description;


        /// <summary>
        /// Keys are built from the base ID: for example, DIFFICULTY_SETTING_TIMER reads
        /// EasyMode/DIFFICULTY_SETTING_TIMER for the title and
        /// EasyMode/DIFFICULTY_SETTING_TIMER_DESCRIPTION for the description.
        /// </summary>
        public void Initialise(string _baseID, bool _showOn)
        {
            m_title.text = ("EasyMode/" + _baseID).Localized();
            m_description.text = ("EasyMode/" + _baseID + "_DESCRIPTION").Localized();
            // Setting isOn fires onValueChanged when the value differs, so the listeners added in
            // Awake write the same value back into the settings.
            m_toggle.isOn = _showOn;
        }

        /// <summary>
        /// Only interactivity changes; the toggle's current value is left as it is.
        /// </summary>
        public void SetAllowed(bool _allowed)
        {
            m_toggle.interactable = _allowed;
        }
    }

    public class DifficultySettingsMenu : MonoBehaviour
    {
        [SerializeField]
        Text m_everEnabledText;

        [SerializeField]
        DifficultySettingsEntry m_timerSetting;
        [SerializeField]
        DifficultySettingsEntry m_postageSetting;
        [SerializeField]
        DifficultySettingsEntry m_budgetSetting;
        [SerializeField]
        DifficultySettingsEntry m_objectivesSetting;

        [SerializeField]
        Text m_additionalText;

        void Awake()
        {
            m_timerSetting.m_toggle.onValueChanged.AddListener(OnTimerToggle);
            m_postageSetting.m_toggle.onValueChanged.AddListener(OnPostageToggle);
            m_budgetSetting.m_toggle.onValueChanged.AddListener(OnBudgetToggle);
            m_objectivesSetting.m_toggle.onValueChanged.AddListener(OnObjectivesToggle);
        }

        /// <summary>
        /// Assigned in OnEnable before any Initialise call, so toggle events raised during
        /// Initialise already have a target to write into.
        /// </summary>
        EsportsStoryDLC.EsportsProgression.EasyModeSettings m_easyModeSettings;

        public void OnEnable()
        {
            m_easyModeSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData;
            m_timerSetting.Initialise("DIFFICULTY_SETTING_TIMER", m_easyModeSettings.FreezeTimers);
            m_postageSetting.Initialise("DIFFICULTY_SETTING_FREE_POSTAGE", m_easyModeSettings.FreePostage);
            m_budgetSetting.Initialise("DIFFICULTY_SETTING_EXTRA_BUDGET", m_easyModeSettings.ExtraBudget);
            // Called directly so BudgetCheatChanged runs on every open, even when Initialise left
            // the toggle unchanged and no event fired.
            OnBudgetToggle(m_easyModeSettings.ExtraBudget);
            m_objectivesSetting.Initialise("DIFFICULTY_SETTING_OBJECTIVES", m_easyModeSettings.ShowHiddenObjectives);

            m_additionalText.gameObject.SetActive(true);
            m_additionalText.text = "EasyMode/DIFFICULTY_SETTINGS_INSTRUCTIONS".Localized();

            UpdateEverEnabledText();
        }

        /// <summary>
        /// True when any of the four flags is set, reading the settings again first.
        /// </summary>
        bool AnyCheatsEnabled()
        {
            m_easyModeSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData;
            return (m_easyModeSettings.ExtraBudget || m_easyModeSettings.FreePostage ||
                m_easyModeSettings.FreezeTimers || m_easyModeSettings.ShowHiddenObjectives);
        }

        void UpdateEverEnabledText()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            string ever = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED".Localized();
            string yesNo = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED_NO".Localized();
            // YES is shown once IsNoCheatsAchievementDisabled is set, otherwise NO; the chosen
            // word fills the {0} placeholder in the localized ever-enabled text.
            if (progression.EasyModeData.IsNoCheatsAchievementDisabled)
            {
                yesNo = "EasyMode/DIFFICULTY_SETTINGS_EVER_ENABLED_YES".Localized();
            }

            m_everEnabledText.text = string.Format(ever, yesNo);
        }

        public void Update()
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            UpdateEverEnabledText();
            // Checked every frame so the budget toggle follows BudgetLocked changes made elsewhere
            // while the menu is open.
            m_budgetSetting.SetAllowed(!progression.EasyModeData.BudgetLocked);
        }

        public void OnTimerToggle(bool _value)
        {
            m_easyModeSettings.FreezeTimers = _value;
        }

        public void OnPostageToggle(bool _value)
        {
            m_easyModeSettings.FreePostage = _value;
        }

        public void OnBudgetToggle(bool _value)
        {
            m_easyModeSettings.ExtraBudget = _value;
            // The scheduler is told after every budget change, including the direct call from
            // OnEnable.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.BudgetCheatChanged();
        }

        public void OnObjectivesToggle(bool _value)
        {
            m_easyModeSettings.ShowHiddenObjectives = _value;
        }

        void CloseSettings()
        {
            // Leaves the menu first, then runs CheckForNoCheatsUsed on the stored settings.
            GameController.Get().ForceGoBackExternal();
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.CheckForNoCheatsUsed();
        }

        public void OnContinuePressed()
        {
            // The final pop-up appears only on a new game and at most once per progression; in
            // every other case the menu closes at once.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsNewGame()
                && !SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.EverShownNewGameFinalPopUp)
            {
                ShowNewGameFinalPopUp();
            }
            else
            {
                CloseSettings();
            }

            // Update progression here so we don't show the popup on new game.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.HasShownIntroPopUp = true;
        }

        public void HandleExitButton()
        {
            // Exit behaves exactly like Continue, including the one-time pop-up and the intro
            // flag.
            OnContinuePressed();
        }

        private void OnNewGameFinalPopUpYes()
        {
            // Close twice so we get back to boardroom and not in-game
            CloseSettings();
            CloseSettings();
        }

        private void ShowNewGameFinalPopUp()
        {
            string title = "EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_CHECK_EMAIL_TITLE".Localized();
            string body = "EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_CHECK_EMAIL_BODY_1".Localized();
            // This path leaves the menu open; only the pop-up's callback closes it.
            MessageBox.Show(title, body, OnNewGameFinalPopUpYes);

            // Marked as shown before the player answers, so a later Continue closes the menu
            // normally.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EasyModeData.EverShownNewGameFinalPopUp = true;
        }
    }
}
