// Stand-in for Unity's UI package (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// only what the game's classes use.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // The levels import this namespace and call nothing in it.
    public class SceneManager { }
}
