// Stand-in of the Unity engine: scenes (built by the host's registered builders) and asset bundles in the stand-in's plain format.
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal SceneData data;
        public string name { get { return data == null ? null : data.name; } }
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return World.scenes.Count; } }

        public static Scene GetSceneAt(int index) { return new Scene { data = World.scenes[index] }; }

        /// <summary>The scene is built by the host's builder at the start of the next frame; a path is taken by its file name.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return World.QueueLoad(System.IO.Path.GetFileNameWithoutExtension(sceneName));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return World.QueueUnload(sceneName);
        }
    }
}

namespace UnityEngine
{
    /// <summary>The stand-in's bundle: UTF-8 text with one scene path a line.</summary>
    public class AssetBundle : Object
    {
        string[] scenePaths;

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            var request = new AssetBundleCreateRequest();
            World.QueueDone(request, () =>
            {
                var lines = Encoding.UTF8.GetString(binary ?? new byte[0]).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
                request.assetBundle = new AssetBundle { scenePaths = lines };
            });
            return request;
        }

        public string[] GetAllScenePaths() { return (string[])scenePaths.Clone(); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
