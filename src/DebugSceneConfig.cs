/*
 * A story scene's debug switches (EsportsStoryDLC.DebugSceneConfig, ITSupportStoryDLC.DebugSceneConfig):
 * whether onboarding pop-ups are shown in the scene.
 */
using System;

[Serializable]
public class DebugSceneConfig
{
    public bool ShowOnboarding = true;
}
