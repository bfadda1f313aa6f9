/*
 * Stand-in for UnityEngine.PostProcessing.PostProcessingBehaviour: the camera component that
 * applies a profile.
 */
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}
