/*
 * Halloween variant of the decoration switch: it sets its ID before the base Start runs and
 * supplies the Halloween prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public class HalloweenDecorationSwitch : DecorationSwitch
{
    protected override void Start()
    {
        m_id = DecorationID.Halloween;
        base.Start();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        return BuildInteractionPrompt(I2.Loc.ScriptLocalization.InWorldActions.CHANGE_DECORATION_HALLOWEEN);
    }
}
