// Stand-in for the engine's SceneManager (UnityEngine.SceneManagement): with no scene files, a scene is
// a build step registered by name (its root objects and their components). Loading one unloads the last
// (but for objects kept with DontDestroyOnLoad), builds the new one, fills the serialized fields the scene
// file would fill (Placeholders), then runs Awake/OnEnable, then Start, and raises sceneLoaded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static string pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Register(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static int sceneCountInBuildSettings
        {
            get { return scenes.Count; }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // An index outside the registered scenes throws here, while the engine logs an error
            // instead.
            LoadScene(scenes[sceneBuildIndex].Key);
        }

        public static void LoadScene(string sceneName)
        {
            if (!scenes.Any(s => s.Key == sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (PlayerLoop.inFrame)
            {
                pending = sceneName;
                PlayerLoop.endOfFrame -= LoadPending;
                PlayerLoop.endOfFrame += LoadPending;
                return;
            }
            Load(sceneName);
        }

        static void LoadPending()
        {
            PlayerLoop.endOfFrame -= LoadPending;
            string name = pending;
            pending = null;
            if (name != null)
            {
                Load(name);
            }
        }

        static void Load(string sceneName)
        {
            foreach (GameObject root in PlayerLoop.Roots().Where(g => !g.dontDestroyOnLoad))
            {
                PlayerLoop.DestroyNow(root);
            }
            int index = scenes.FindIndex(s => s.Key == sceneName);
            active = new Scene { name = sceneName, buildIndex = index };
            HashSet<GameObject> before = new HashSet<GameObject>(PlayerLoop.Roots());
            PlayerLoop.building = true;
            try
            {
                scenes[index].Value();
                List<GameObject> created = PlayerLoop.Roots().Where(g => !before.Contains(g)).ToList();
                foreach (GameObject root in created)
                {
                    Placeholders.FillTree(root, false);
                }
            }
            finally
            {
                PlayerLoop.building = false;
            }
            Time.LevelLoaded();
            foreach (GameObject root in PlayerLoop.Roots().Where(g => !before.Contains(g)).ToList())
            {
                PlayerLoop.Wake(root);
            }
            // Start runs before sceneLoaded is raised here, while in the engine sceneLoaded comes
            // after Awake and OnEnable but before Start.
            PlayerLoop.RunStarts();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
