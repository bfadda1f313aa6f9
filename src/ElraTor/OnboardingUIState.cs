/*
 * Game state around the onboarding pop-up: it reports itself as DLC_UI_Onboarding, always returns
 * true from HandleExit, and counts as an overlay only in the IT Support story.
 */
using System;
using UnityEngine;
using PCBS;
using ElraTor;

namespace ElraTor
{
    public class OnboardingUIState : UIState
    {
        public OnboardingUIState(GameObject ui, Action backAction = null) : base(ui, backAction)
        {
        }

        public override GameState GetState()
        {
            return GameState.DLC_UI_Onboarding;
        }

        public override bool HandleExit()
        {
            return true;
        }

        public override bool IsOverlayState()
        {
            if (GameController.IsITSupportDLC())
            {
                return true;
            }

            return false;
        }
    }
}
