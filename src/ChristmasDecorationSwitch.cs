/*
 * Christmas variant of the decoration switch: it sets its ID before the base Start runs and
 * supplies the Christmas prompt.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;

public class ChristmasDecorationSwitch : DecorationSwitch
{
    protected override void Start()
    {
        m_id = DecorationID.Christmas;
        base.Start();
    }

    public override List<WorldInteraction> GetInteractions()
    {
        return BuildInteractionPrompt(I2.Loc.ScriptLocalization.InWorldActions.CHANGE_DECORATION_CHRISTMAS);
    }
}
