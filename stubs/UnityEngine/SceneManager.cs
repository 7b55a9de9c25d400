// Stand-in for UnityEngine.SceneManagement: scenes are the table registered with UnityPlayer.AddScene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unlike Unity's Scene, this stub offers only name and buildIndex, with no == operator,
    /// handle, path or isLoaded.
    /// </summary>
    public struct Scene
    {
        private readonly int m_buildIndex;
        private readonly string m_name;

        internal Scene(int buildIndex, string name)
        {
            m_buildIndex = buildIndex;
            m_name = name;
        }

        public string name { get { return m_name; } }

        public int buildIndex { get { return m_buildIndex; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return UnityPlayer.ActiveScene;
        }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            UnityPlayer.RequestScene(UnityPlayer.SceneIndex(sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            UnityPlayer.RequestScene(sceneBuildIndex, sceneBuildIndex.ToString());
        }
    }
}
