// Stand-in for the Unity engine: scene loading, from builders registered by scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // What a scene file holds in Unity: here, the code that builds each scene.
        public static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static Scene activa;

        public static Scene GetActiveScene() => activa;

        // Destroys every object of the scene and builds the named one anew.
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.pendientes.AddRange(PlayerLoop.escena);
            PlayerLoop.Destruir();
            activa.name = sceneName;
            sceneBuilders[sceneName]();
        }
    }
}
