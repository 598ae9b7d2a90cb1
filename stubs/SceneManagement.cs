// Part of the stand-in for the Unity engine (see UnityEngine.cs): scenes and the UI's slider.
namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Unloads the objects of the scene that it leaves; the host builds the one that it loads.
        public static void LoadScene(int sceneBuildIndex)
        {
            Object.UnloadAll();
            active = new Scene(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
