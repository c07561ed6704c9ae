/*
 * Keeps one runner alive across scene loads and steps through the build's scenes in order. After
 * each load it adds this object's UILayer to the TouchManager again.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TouchScript.Layers;

namespace TouchScript.Examples
{
    public class Runner : MonoBehaviour
    {
        public Runner()
        {
        }

        public void LoadNextLevel()
        {
            // Wraps back to scene 0 after the last one: with 4 scenes, index 3 loads index 0.
            SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
        }

        private void Awake()
        {
            // Only the first instance is kept across loads, but later copies still run the rest of
            // Awake.
            if (Runner.instance == null)
            {
                Runner.instance = this;
                UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            }
            this.layer = base.GetComponent<UILayer>();
            // When other scenes exist, the scene named Examples moves straight on to the next
            // build scene.
            if (SceneManager.GetActiveScene().name == "Examples" && SceneManager.sceneCountInBuildSettings > 1)
            {
                this.LoadNextLevel();
            }
        }

        private void OnLevelWasLoaded(int num)
        {
            global::TouchScript.TouchManager.Instance.AddLayer(this.layer, 0, true);
        }

        private static Runner instance;

        private UILayer layer;
    }
}
