// Stand-in for the Unity engine's SceneManager: a scene is one root GameObject named as the scene
// and tagged "SCENE", filled with what the host registered through Player.AddScene.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			op.complete = () =>
			{
				if (mode == LoadSceneMode.Single)
					foreach (GameObject old in GameObject.FindGameObjectsWithTag("SCENE")) Object.Destroy(old);
				GameObject root = new GameObject(sceneName) { tag = "SCENE" };
				Player.FillScene(sceneName, root);
			};
			Player.pending.Add(op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static bool UnloadScene(string sceneName)
		{
			foreach (GameObject root in GameObject.FindGameObjectsWithTag("SCENE"))
			{
				if (root.name != sceneName) continue;
				Object.Destroy(root);
				return true;
			}
			return false;
		}
	}
}
