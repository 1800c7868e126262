// Stand-in for the Unity engine (UnityEngine): Resources and SceneManager, served from the registries
// that the host fills (Engine.RegisterResource, Engine.RegisterScene), and the namespaces that the
// scripts only name in using lines.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
        public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path) as T; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

// A namespace with no type in it is not seen from another assembly, so each holds a placeholder.
namespace UnityEngine.UI { internal class Placeholder { } }
namespace UnityEngine.EventSystems { internal class Placeholder { } }
