/*
 * Stand-in for UnityEngine.PostProcessing.PostProcessingProfile: a named set of camera effects
 * (the effects themselves are the renderer's and are not kept).
 */
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject
    {
    }
}
