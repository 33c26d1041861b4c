// Stand-in for Unity's video module (UnityEngine.Video), so that the project's code can run here
// outside Unity.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }
}
