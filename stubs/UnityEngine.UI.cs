// Stand-in for Unity's UI (UnityEngine.UI), so that the project's code can run here outside Unity.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
